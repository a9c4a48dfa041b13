/*
 * Runs a timed boss encounter. The boss descends to its fighting height, waits two seconds behind
 * a shield, then patrols sideways while bullets drain its health and a countdown runs. Update
 * picks the phase from the ready, died, timeUp and exitedCombat flags. On death, the explosion
 * effect finishes before the game manager is told the fight ended and the boss was defeated. If
 * time runs out instead, the boss flies up and out before the fight ends, and the countdown also
 * drives the manager's boss alarm flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class BossController : MonoBehaviour
{
    [Range(5f, 30f)]
    public float movementSpeed;

    [Range(10f, 30f)]
    public float timer;

    private float timeElapsed;
    private bool timeUp;

    [Range(10,100)]
    public int maxHealth;
    private int health;

    public Image healthBar;

    public ParticleSystem fireFx;
    public ParticleSystem explosionFx;

    public ParticleSystem shield;

    private bool died;

    /// <summary>
    /// Patrol sign, either +1 or -1; it also sets which way the wreck spins when the boss explodes.
    /// </summary>
    private float direction;

    private bool ready;
    private bool inPosition;
    private bool exitedCombat;
    private Transform rightLimit;
    private Transform leftLimit;

    private GameObject timerUI;

    private PlaneGameManager manager;

    void Start()
    {
        manager = GameObject.FindWithTag("GameManager").GetComponent<PlaneGameManager>();
        rightLimit = GameObject.FindWithTag("LimitRSpawn").transform;
        leftLimit = GameObject.FindWithTag("LimitLSpawn").transform;
        // The timer panel is the second child of the tagged root canvas, and it stays hidden until
        // the boss is ready.
        timerUI = GameObject.FindWithTag("RootCanvas").transform.GetChild(1).gameObject;
        timeElapsed = 0;
        inPosition = false;
        exitedCombat = false;
        timeUp = false;
        ready = false;
        timerUI.SetActive(false);

        health = maxHealth;
        direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!ready)
        {
            EntryPosition();
        }
        else
        {
            if (!died)
            {
                Countdown();
                SyncHealth();
                if (timeUp)
                {
                    ExitFight();
                }
            }
            else if (!explosionFx.isPlaying)
            {
                // Reached only once the explosion effect has finished, so the blast is visible
                // before the boss is removed.
                manager.EndBossFight();
                manager.BossDefeated();
                Destroy(gameObject);
            }

            if(!timeUp) Patrol();
        }

        if(exitedCombat) {
            timerUI.SetActive(false);
            Destroy(gameObject);
            manager.EndBossFight();
        }
    }

    void EntryPosition()
    {
        Vector3 delta = movementSpeed * Time.deltaTime * Vector3.down;
        // The next step is tested before moving, so the boss never dips below y = 2; it is snapped
        // to exactly 2, and inPosition keeps the Wait coroutine from starting more than once.
        if ((transform.position + delta).y <= 2)
        {
            if (!inPosition)
            {
                transform.position = new Vector3(transform.position.x, 2, transform.position.z);
                inPosition = true;
                StartCoroutine("Wait");
            }
        }
        else
        {
            transform.Translate(delta);
        }
    }

    void ExitFight()
    {
        Vector3 delta = 1.5f * movementSpeed * Time.deltaTime * Vector3.up;
        // Climbs at one and a half times normal speed until the next step would reach y = 67, then
        // raises the exit flag that Update handles.
        if ((transform.position + delta).y >= 67)
        {
            if (!exitedCombat)
            {
                exitedCombat = true;
            }
        }
        else
        {
            transform.Translate(delta);
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        ready = true;
        shield.Stop();
        timerUI.SetActive(true);
    }

    public void TakeDamage(int dmg)
    {
        health-=dmg;
        // This is integer division: with maxHealth 25 the threshold is 12, so fire starts once
        // health drops to 11.
        if(health < maxHealth/2) {
            fireFx.Play();
        }
        if(health <= 0)
        {
            Explode();
        }
    }

    void Explode()
    {
        explosionFx.Play();
        explosionFx.gameObject.GetComponent<AudioSource>().Play();
        timerUI.SetActive(false);
        healthBar.gameObject.SetActive(false);


        // Handing the body to physics lets gravity and the impulses below drop and spin the wreck.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;

        GetComponent<Rigidbody>().AddForce(Vector3.down * 6, ForceMode.Impulse);
        GetComponent<Rigidbody>().AddRelativeTorque(transform.forward * direction / 2, ForceMode.Impulse);

        died = true;

        manager.playBossAlarmSound = false;
    }

    void Countdown() {
        timeElapsed += Time.deltaTime;
        // Example: timer 20 with 16 s elapsed gives 4.0 remaining and a fill of 0.2, which is
        // below 0.25, so the alarm flag turns on.
        float timeRemaining = timer - timeElapsed;

        if(timeRemaining <= 0)
        {
            Transform t = timerUI.transform.GetChild(0);
            t.GetComponentInChildren<Text>().text = "0.0";
            t.GetComponent<Image>().fillAmount = 0;
            timeUp = true;

            manager.playBossAlarmSound = false;
        }
        else
        {
            Transform t = timerUI.transform.GetChild(0);
            t.GetComponentInChildren<Text>().text = timeRemaining.ToString("F1");
            t.GetComponent<Image>().fillAmount = timeRemaining / timer;

            
            if(t.GetComponent<Image>().fillAmount < 0.25) {
                manager.playBossAlarmSound = true;
            }
            else
            {
                manager.playBossAlarmSound = false;
            }
        }
    }

    void SyncHealth() {
        // The float cast avoids integer division; 30 of 60 gives 0.5.
        healthBar.fillAmount = (float)health / maxHealth;
    }

    void Patrol()
    {
        Vector3 delta = movementSpeed * Time.deltaTime * Vector3.right * direction;
        // Looks three steps ahead and reverses when that point would leave the band between
        // rightLimit.x (the lower bound) and leftLimit.x, so the boss turns before reaching either
        // edge.
        if ((transform.position + 3 * delta).x < rightLimit.position.x || (transform.position + 3 * delta).x > leftLimit.position.x)
        {
            direction *= -1;
            delta *= -1;
        }
        transform.Translate(delta);
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Bullet") && !died)
        {
            c.GetComponent<BulletController>().Explode();

            // Shots during the entry phase explode on the shield without doing damage.
            if (ready)
            {
                TakeDamage(c.gameObject.GetComponent<BulletController>().GetDamage());
            }
        }
    }
}

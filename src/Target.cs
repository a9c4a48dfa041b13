/*
 * Drives one answer target. It flies toward its assigned point, takes bullet damage, and when its
 * life runs out it writes its label into the question's blanks. The correct target explodes, may
 * drop a fuel pickup, and tells PlaneGameManager to score, show the continue panel and pause. A
 * wrong target plays its shield and fires back at most once per cooldown. Touching the player
 * costs the plane fuel and removes the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour
{
    [Range(1.0f, 15.0f)]
    public float movementSpeed = 8;
    [Range(1, 20)]
    public int life = 4;
    [Range(1.0f, 10.0f)]
    public float gunCooldown = 3;
    [Range(0.1f, 1.0f)]
    public float spawnChance = 0.4f;

    int maxLife;
    Transform targetPosition;
    Transform fleeObject;
    bool died;
    bool correct;

    PlaneGameManager manager;

    [Header ("FX")]
    public Image healthBar;
    public GameObject fuelSpawn;
    public GameObject body;
    public GameObject label;
    public ParticleSystem explosionFx;
    public ParticleSystem shield;

    [Header ("Gun")]
    [Range (1.0f, 20.0f)]
    public float fuelDamage = 10;
    public GameObject bullet;
    public GameObject gunPoint;
    float timeSinceFired;


    // Start is called before the first frame update
    void Start()
    {
        // Starting the timer at the cooldown lets the first return shot fire straight away.
        timeSinceFired = gunCooldown;
        died = false;
        maxLife = life;
        healthBar.enabled = false;
        fleeObject = GameObject.FindWithTag("FleeObject").transform;
        manager = GameObject.FindWithTag("GameManager").GetComponent<PlaneGameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        timeSinceFired += Time.deltaTime;
        if (!died)
        {
            // Until it passes the flee object's z, the target moves forward, or toward its target
            // point if one was set. Past that point it moves sideways at a speed scaled by its own
            // x position.
            if (transform.position.z <= fleeObject.position.z)
            {
                if (targetPosition == null)
                {
                    transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition.position, movementSpeed * Time.deltaTime);
                }
            }
            else
            {
                transform.Translate(transform.position.x * Vector3.right * Time.deltaTime);
            }
        }
        else
        {
            // A dead target stays in the scene until its explosion effect stops playing, and then
            // destroys itself.
            if (!explosionFx.isPlaying)
                Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.CompareTag("Bullet") && !died)
        {
            c.GetComponent<BulletController>().Explode();

            // The health bar is turned on only at the first hit, while life is still full.
            if(life == maxLife)
            {
                healthBar.enabled = true;
            }

            TakeDamage(c.GetComponent<BulletController>().damage);
            // For example, with life 4 and a hit of damage 1, life becomes 3 and the bar fills to
            // 0.75.
            healthBar.fillAmount = (float)life / maxLife;

            if(life <= 0)
            {
                // Both targets write their label into the blanks when life runs out, whether they
                // are right or wrong. A wrong target keeps doing this on every further hit.
                manager.ReplaceAnswer(label.GetComponent<Text>().text);
                if(correct)
                {
                    Explode();
                    if(Random.value <= spawnChance)
                    {
                        Instantiate(fuelSpawn, transform.position, fuelSpawn.transform.rotation).GetComponent<FuelSpawnable>().SetTargetPosition(targetPosition);
                    }
                    // The score is raised before the continue panel shows it.
                    manager.ClearTargets();
                    manager.SetContinue(true);
                    // CheckForExerciseCompletion runs after ClearTargets, so it sees the already
                    // advanced level.
                    manager.PauseGame();
                    manager.CheckForExerciseCompletion();
                }
                else
                {
                    //Gun Stuff
                    shield.Play();

                    if(timeSinceFired >= gunCooldown)
                    {
                        Instantiate(bullet, gunPoint.transform.position, bullet.transform.rotation);
                        timeSinceFired = 0;
                    }
                }
            }
        }

        if (c.CompareTag("Player"))
        {
            c.GetComponent<PlaneController>().LoseFuel(fuelDamage);
            Destroy(gameObject);
        }
    }

    void Explode()
    {
        explosionFx.Play();
        explosionFx.gameObject.GetComponent<AudioSource>().Play();
        healthBar.gameObject.SetActive(false);
        body.SetActive(false);
        died = true;
        manager.audioManager.Correct_Play();
    }

    public void SetTargetPosition(Transform t)
    {
        targetPosition = t;
    }

    void TakeDamage(int damage)
    {
        life -= damage;
    }

    public void SetLabel(string l)
    {
        label.GetComponent<Text>().text = l;
    }

    public void SetCorrect(bool c)
    {
        correct = c;
    }
}

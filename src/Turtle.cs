/*
 * Destructible turtle that stores its starting local pose and energy in Awake so
 * ResetToInitialState can restore them. Each collision removes 50 energy, updates the health
 * slider and counts a hit. On the second hit it records a found-object ID, plays the explosion,
 * adds a pushed Rigidbody and slows time briefly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Turtle : MonoBehaviour
{
    #region mine
    public GameObject MyExplose;
    public float ImpactForce;
    public int counterForTexture;
    public int countEnergy;
    public GameObject MyHealthSlider;

    //AvoidBug 
    Vector3 initialPosition;
    Quaternion initialRotation;
    int initialEnergy;
    #endregion
    void Awake()
    {
        initialPosition = transform.localPosition;
        initialRotation = transform.localRotation;
        initialEnergy = countEnergy;
    }

    public void ResetToInitialState()
    {
        gameObject.SetActive(true);
        transform.localRotation = initialRotation;
        transform.localPosition = initialPosition;
        MyHealthSlider.SetActive(false);
        countEnergy = initialEnergy;
        counterForTexture = 0;
        // Removes the Rigidbody added on the second hit so the reset turtle is no longer
        // physics-driven.
        Destroy(GetComponent<Rigidbody>());
    }

    public void ChangeHealth(int amount)
    {
        MyHealthSlider.GetComponentInChildren<Slider>().value = amount;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // The slider appears only on a hit that finds energy at exactly 100, e.g. the first hit
        // when it starts at 100, after which energy goes 100 to 50 to 0 over two hits.
        if (countEnergy == 100) 
        {
            MyHealthSlider.SetActive(true);
        }
        if (counterForTexture<2)
        {
            AudioManager_ShootDown.MyVars.Xelwna1_Play();
        }
        // Reparents the explosion to the turtle so the later zero local position places it on the
        // turtle.
        MyExplose.transform.parent = gameObject.transform;
        countEnergy -= 50;
        ChangeHealth(countEnergy);
        counterForTexture++;
        if (counterForTexture == 2)
        {
            DuckTheScript.MyVars.Save.foundedObjectsID.Add(DuckTheScript.MyVars.totalItems+2);
            MyExplose.transform.localPosition = new Vector3(0, 0, 0);
            MyExplose.GetComponent<ParticleSystem>().Play();
            // Force points along the negated world position, scaled by ImpactForce.
            this.gameObject.AddComponent<Rigidbody>().AddForce(-gameObject.transform.position * ImpactForce);
            AudioManager_ShootDown.MyVars.Xelwna2_Play();
            SpeedDownGame();
        }
    }

    public void SpeedDownGame() 
    {
        // Stopping earlier coroutines restarts the slow-down window if another kill lands during
        // it.
        StopAllCoroutines();
        StartCoroutine("MySpeedDown");
    }

    IEnumerator MySpeedDown()
    {
        Time.timeScale = 0.5f;
        print("TimeScale before" + Time.timeScale);
        // WaitForSeconds uses scaled time, so at 0.5 this lasts about five real seconds.
        yield return new WaitForSeconds(2.5f);
        Time.timeScale = 1f;
        print("TimeScale after" + Time.timeScale);
    }
}

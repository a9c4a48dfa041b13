/*
 * Counts hits on an object, with an energy slider shown from the first hit. Each collision takes
 * 50 energy. The second hit plays a sound, adds a pushed Rigidbody and calls
 * DuckTheScript.MyVars.GiveLife_1. When LifeMeter then reads 3, it records an item and plays
 * effects. Awake records the pose and energy that ResetToInitialState restores.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Heart : MonoBehaviour {
    public GameObject MyExplose;
    public float ImpactForce;
    public int counterForTexture;
    public int countEnergy;  
    public GameObject MyHealthSlider;
    private Vector3 initialPosition;
    private Quaternion initialRotation;
    private int initialEnergy;
    /// <summary>
    /// Runs before any collision, so the stored values are the scene's starting state.
    /// </summary>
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
        // Removes the Rigidbody added on the second hit, so the next knockout can add a fresh one.
        Destroy(GetComponent<Rigidbody>());
        
    }

    public void ChangeHealth(int amount)
    {

        MyHealthSlider.GetComponentInChildren<Slider>().value = amount;
        
    }
    
    
    public void OnCollisionEnter(Collision collision)
    {
        // The slider only appears if energy still equals 100, so it only appears on the first hit
        // when energy starts at 100.
        if (countEnergy ==100)
        {
            MyHealthSlider.SetActive(true);
        }
        if (counterForTexture < 2)
        {
            AudioManager_ShootDown.MyVars.Hit_1_Play();
        }
        // Starting from 100, the first hit leaves 50 and the second leaves 0. Later hits keep
        // subtracting.
        countEnergy -= 50;
        ChangeHealth(countEnergy);
        counterForTexture++;
        // The counter goes past 2 after another hit, so the knockout runs once per reset.
        if (counterForTexture == 2)
        {
       

            AudioManager_ShootDown.MyVars.Hit_2_Play();
            // The force is the negated world position times ImpactForce.
            gameObject.AddComponent<Rigidbody>().AddForce((-gameObject.transform.position) * ImpactForce);
            DuckTheScript.MyVars.GiveLife_1();
            if (DuckTheScript.MyVars.LifeMeter == 3)
            {
                // Runs only when LifeMeter reads 3 right after GiveLife_1.
                DuckTheScript.MyVars.Save.foundedObjectsID.Add(DuckTheScript.MyVars.totalItems);
                MyExplose.GetComponent<ParticleSystem>().Play();
                AudioManager_ShootDown.MyVars.WinLife_Play();
                                
            }

        }


    }
}

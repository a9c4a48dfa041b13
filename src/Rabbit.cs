using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bonus target like the turtle: the second hit records it as found, explodes and pushes it away.
/// </summary>
public class Rabbit : MonoBehaviour
{
    public GameObject MyExplose;
    public float ImpactForce;
    public int counterForTexture;
    public int countEnergy;
    public GameObject MyHealthSlider;

    Vector3 initialPosition;
    Quaternion initialRotation;
    int initialEnergy;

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
        Destroy(GetComponent<Rigidbody>());
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (countEnergy == 100)
        {
            MyHealthSlider.SetActive(true);
        }
        if (counterForTexture < 2)
        {
            AudioManager_ShootDown.MyVars.Hit_1_Play();
        }
        countEnergy -= 50;
        MyHealthSlider.GetComponentInChildren<Slider>().value = countEnergy;
        counterForTexture++;
        if (counterForTexture == 2)
        {
            DuckTheScript.MyVars.Save.foundedObjectsID.Add(DuckTheScript.MyVars.totalItems + 1);
            MyExplose.GetComponent<ParticleSystem>().Play();
            gameObject.AddComponent<Rigidbody>().AddForce(-gameObject.transform.position * ImpactForce);
            AudioManager_ShootDown.MyVars.Hit_2_Play();
        }
    }
}

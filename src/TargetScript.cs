/*
 * Target that, on any collision, plays its Target_Big animation, changes the duck word, plays a
 * sound and advances the projectile's RandomIndex.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TargetScript : MonoBehaviour
{
    #region mine
    public GameObject MyExplose;
    public float ImpactForce;
    public int counterForTexture;
    public int countEnergy;
    public Slider MyHealthSlider;
    #endregion
    void Start()
    {

    }
    public void ChangeHealth(int amount)
    {
        MyHealthSlider.value = amount;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Needs an Animator on the same object holding a state named Target_Big.
        gameObject.GetComponent<Animator>().Play("Target_Big");
        DuckTheScript.MyVars.ChangeWord();
        AudioManager_ShootDown.MyVars.Target_changes_Play();
        // RandomIndex cycles 0, 1, 2, 0: values below 2 are incremented, anything else resets to
        // 0.
        if (Projectille.MyVars.RandomIndex<2)
        {
            Projectille.MyVars.RandomIndex++;
        }
        else
        {
            Projectille.MyVars.RandomIndex = 0;
        }
    }


}

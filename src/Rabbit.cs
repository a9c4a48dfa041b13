using UnityEngine;

/// <summary>
/// Bonus target like the turtle, without the slow-down: the second hit records it as found,
/// explodes and pushes it away.
/// </summary>
public class Rabbit : Turtle
{
    public new void OnCollisionEnter(Collision collision)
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
        ChangeHealth(countEnergy);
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

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hit logic of one item riding a target. Each hit costs 50 energy and cracks the item; the item
/// named by the word on show is found when its energy is gone, and a hit on any other item costs a
/// life.
/// </summary>
public class NameID : MonoBehaviour
{
    public Sprite MySpriteUI;
    public string MyItemName;
    public int counterForTexture;
    public int countEnergy = 150;
    public Slider MyHealthSlider;
    public GameObject XxX;
    public bool IsCorrect;
    public bool IsSolved;
    Renderer rend;

    /// <summary>
    /// Added at run time and parented after that, so the target it rides gives it the health bar
    /// and the wrong-hit mark here.
    /// </summary>
    void Start()
    {
        MyHealthSlider = transform.parent.GetComponentInChildren<Slider>(true);
        XxX = transform.parent.Find("XxX").gameObject;
        rend = GetComponentInChildren<Renderer>();
    }

    /// <summary>
    /// Shows a crack per hit taken; when counterForTexture is reset the item shows whole again.
    /// </summary>
    void Update()
    {
        Texture[] cracks = DuckTheScript.MyVars.CrackTextures;
        if (counterForTexture == 0 || cracks.Length == 0)
        {
            rend.material.mainTexture = DuckTheScript.MyVars.DefaultTexture;
        }
        else
        {
            rend.material.mainTexture = cracks[Mathf.Min(counterForTexture, cracks.Length) - 1];
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        DuckTheScript duck = DuckTheScript.MyVars;
        if (IsSolved)
        {
            return;
        }
        countEnergy -= 50;
        MyHealthSlider.value = countEnergy;
        counterForTexture++;

        if (MyItemName == duck.MyWordsList[duck.Qindex])
        {
            if (countEnergy <= 0)
            {
                IsCorrect = true;
                IsSolved = true;
                // The found bar shows the item by its index in the full word data.
                duck.SetFoundedObject(Array.IndexOf(duck.Data.MyItemNames, MyItemName));
                duck.CorrectAndContinue();
                // The target falls; a restart removes the Rigidbody again.
                transform.parent.gameObject.AddComponent<Rigidbody>();
            }
        }
        else
        {
            XxX.SetActive(true);
            duck.DuckLives--;
            duck.CheckLives();
        }
    }
}

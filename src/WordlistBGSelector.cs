/*
 * At start, shows one randomly chosen background and hides the rest. Integer Random.Range excludes
 * its upper bound, so any index from 0 to Length-1 can be picked.
 */
using UnityEngine;

public class WordlistBGSelector : MonoBehaviour
{
   [SerializeField] private GameObject[] backgrounds;

    // Start is called before the first frame update
    void Start()
    {
        int RandomBG = Random.Range(0, backgrounds.Length);
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(false);
            if (i == RandomBG)
            {
                backgrounds[i].SetActive(true);
            }
            else backgrounds[i].SetActive(false);
        }
    }
}

/*
 * Finds a sprite by exact name with a linear scan, returning null when none matches.
 */
using UnityEngine;

public class WordImages : MonoBehaviour
{
    public Sprite[] sprites;


    public Sprite GetImage(string name)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if(sprites[i].name == name)
            {
                return sprites[i];
            }
        }
        return null;
    }
}

/*
 * Editor-creatable asset holding item name, letter and wrong-letter strings plus item sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDataKitty", menuName = "KittyData")]
public class KittyData : ScriptableObject
{
    public string[] MyItemNames;
    public string[] letters;
    public string[] wrongLetters;
    public Sprite[] MyItemUI;
}

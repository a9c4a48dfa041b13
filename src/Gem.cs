/*
 * Only holds two inspector-set sprites, a grey and a coloured one.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    public Sprite greyGem;
    public Sprite colorGem;

}

using UnityEngine;

/// <summary>
/// The duck game's words: a name, a 3D model and a UI sprite for each, at the same index.
/// </summary>
[CreateAssetMenu(fileName = "NewDataDuck", menuName = "UIAnd3DLoader")]
public class UIAnd3DLoader : ScriptableObject
{
    public string[] MyItemNames;
    public GameObject[] MyItem3D;
    public Sprite[] MyItemUI;
}

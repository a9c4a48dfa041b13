/*
 * On click, loads Vocabulary from the lesson bundle when the static backToVoc is set, otherwise
 * LessonMenu. Every instance's Start overwrites backToVoc from MainSettings favouriteIsOn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToBack : MonoBehaviour, IPointerClickHandler
{
    public static bool backToVoc;

    void Start()
    {
        backToVoc = MainSettings.Instance.favouriteIsOn;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (backToVoc)
        { 
            lib.AssetBundleLoader.Instance.loadScene("Vocabulary", lib.AssetBundleLoader.Instance.LessonBundlePath, true);
        }
        else 
        {
            lib.AssetBundleLoader.Instance.loadScene("LessonMenu", lib.AssetBundleLoader.Instance.LessonBundlePath, true);
        }
    }
}

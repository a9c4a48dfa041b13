/*
 * When Click is invoked, stores this button's category in the static
 * VideoControllersScript.videoCategory.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Video;

public class SetVideoCategory : MonoBehaviour
{
    public string currentVideoCategory;

    public void Click()
    {
        VideoControllersScript.videoCategory = currentVideoCategory;
    }
}

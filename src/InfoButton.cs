using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Info button of an activity: child 0 is a bubble with the activity's name as title; a click
/// opens or closes it. It opens at start when the activity's infoShow is set.
/// </summary>
public class InfoButton : MonoBehaviour, IPointerClickHandler
{
    public SceneData SD { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        transform.GetChild(0).gameObject.SetActive(!transform.GetChild(0).gameObject.activeSelf);
    }

    protected virtual void Start()
    {
        if (FindObjectOfType(typeof(SceneData)))
        {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));
            transform.GetChild(0).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = SD.activityData.name;
        }

        transform.GetChild(0).gameObject.SetActive(SD && SD.activityData.infoShow);
    }
}

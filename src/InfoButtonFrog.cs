/*
 * Sets the info panel title from the scene's SceneData, hides the panel, and chooses between
 * playing the timed scissor hint and closing the tips at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Transform = UnityEngine.Transform;


public class InfoButtonFrog : InfoButton
{
    public GameManager_Rope GameManagerRope;

    protected override void Start()
    {
        if (FindObjectOfType(typeof(SceneData)))
        {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));
            transform.GetChild(0).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = SD.activityData.name;
        }

        transform.GetChild(0).gameObject.SetActive(false);

        // The timed hint plays only when SD exists and infoShow is false; otherwise the tips close
        // immediately.
        if (SD && !SD.activityData.infoShow)
        {
            GameManagerRope.StopScissors();
        }
        else GameManagerRope.CloseAllTipInfos();
    }
}

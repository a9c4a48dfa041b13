/*
 * Moves a word object with iTween relative to its stored initPos and reports clicks through the
 * shared EventManager as a WordClickEvent. initPos must be set before either tween runs, because
 * both snap to it first.
 */
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ClickWord : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Vector3 initPos;

    public bool used = false;

    /// <summary>
    /// Snaps to initPos, then drops 450 local units with an elastic ease over a random 0.5 to 1.1
    /// seconds, so several words land out of step.
    /// </summary>
    public void RevealTween()
    {
        transform.localPosition = initPos;

        iTween.MoveTo(gameObject, iTween.Hash(
             "position", new Vector3(initPos.x, initPos.y - 450f, initPos.z),
             "time", Random.Range(.5f, 1.1f),
             "islocal", true,
             "easetype", "easeOutElastic"
         ));
    }

    /// <summary>
    /// MoveFrom runs the reverse path: after the snap it starts 450 units below initPos and eases
    /// back up to it in 0.5 seconds.
    /// </summary>
    public void HideTween()
    {
        transform.localPosition = initPos;

        iTween.MoveFrom(gameObject, iTween.Hash(
            "position", new Vector3(initPos.x, initPos.y - 450f, initPos.z),
            "time", .5f,
            "islocal", true,
            "easetype", "easeInBack"
        ));
    }

    public void ShakeTween()
    {
        iTween.ShakePosition(gameObject, Vector3.right * 10, .5f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        lib.EventManager.Instance.Dispatch(new WordClickEvent()
        {
            item = eventData.pointerPress
        });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }
}

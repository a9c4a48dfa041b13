/*
 * On click, opens a confirmation popup; when the popup invokes doReset, the current lesson's saved
 * data is deleted and the lesson menu scene is loaded from the lesson bundle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
    public class ResetLesson : MonoBehaviour, IPointerClickHandler
    {

        public PopupWindow actionPopup { get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {

            actionPopup = PopupManager.Instance.popUp("ActionPopup3", "Reset", "This will reset your score.", doReset, true);

        }

        private void doReset()
        {

            SaveLoadManager.Instance.DeleteLesson(SaveLoadManager.Instance.lessonID);

            AssetBundleLoader.Instance.loadScene("LessonMenu", AssetBundleLoader.Instance.LessonBundlePath, true);

        }



    }
}

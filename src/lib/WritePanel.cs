/*
 * Gathers clicked words. While enabled, it handles each WriteWordEvent by moving the word under
 * this panel, restyling it, disabling its WordClickOld and rebuilding the layout. removeWord only
 * dispatches a RemoveWordEvent for the latest word and leaves the removal to listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    public class WritePanel : MonoBehaviour
    {

        RemoveWordEvent removeWordEvent = new RemoveWordEvent();

        void writeWord(WriteWordEvent e)
        {
            e.target.transform.SetParent(this.transform);
            setWords(e.target);
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject.GetComponent<RectTransform>());
        }

        public void setWords(GameObject wordClick)
        {
            wordClick.GetComponent<HorizontalLayoutGroup>().padding.right = 7;
            wordClick.GetComponent<HorizontalLayoutGroup>().padding.left = 7;
            // After SetParent the word is last, and childCount - 2 slips it in front of the
            // trailing child. Example: W1, X plus W2 gives index 1, so W1, W2, X.
            wordClick.transform.SetSiblingIndex(this.transform.childCount - 2);

            wordClick.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            wordClick.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
            wordClick.GetComponent<WordClickOld>().enabled = false;

            // A scale-in tween starts only if none is already running on the word.
            if (iTween.Count(wordClick) == 0)
            {
                iTween.ScaleFrom(wordClick, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", .5f));
            }
        }

        void OnEnable()
        {
            EventManager.Instance.AddListener<WriteWordEvent>(writeWord);
        }

        void OnDisable()
        {
            EventManager.Instance.RemoveListener<WriteWordEvent>(writeWord);
        }

        public void removeWord()
        {
            // A single child means only the trailing one is left, so there is no word to remove.
            if (this.transform.childCount != 1)
            {
                removeWordEvent.target = this.transform.GetChild(this.transform.childCount - 2).gameObject;
                EventManager.Instance.Dispatch(removeWordEvent);
            }
        }
    }

    public class RemoveWordEvent : CustomEvent
    {
        public GameObject target { get; set; }   
    }
}

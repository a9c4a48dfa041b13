/*
 * Receives pairs announced by AddToEvent. Each target is moved to this container's local position
 * while shrinking to zero over half a second. It is then tinted if correct, reparented into the
 * container's inner holder, scaled back to full size and reported with CorrectEvent. When that
 * scale finishes, an incorrect pair's Pair component is switched back on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
   public class PairContainer : MonoBehaviour
    {
        public float pairScale = 0.7f;
        private void Awake()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }
        private void OnEnable()
        {
			// The inner holder, the first child's first child, is scaled by pairScale, so pairs
			// placed into it show at that scale.
			EventManager.Instance.AddListener<AddToEvent>(addedToContainer);

            //resize pairs
            transform.GetChild(0).GetChild(0).transform.localScale = Vector3.one * pairScale;

        }

        private void OnDisable()
        {
			EventManager.Instance.RemoveListener<AddToEvent>(addedToContainer);
		}



        private void addedToContainer(AddToEvent e)
        {
            iTween.MoveTo(e.target, iTween.Hash(
                "position", transform.localPosition,
                "time", 0.5f,
                "islocal", true,
                "onComplete", "OnCompleteMove",
                "onCompleteTarget", this.gameObject,
                "onCompleteParams", e.target));


            iTween.ScaleTo(e.target, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f));
        }

        public virtual void OnCompleteMove(GameObject target)
        {
            if (target.GetComponent<Pair>().IsCorrect)
            {
                target.GetComponent<Image>().color = new Color32(200, 255, 65, 255);
            }

            target.transform.SetParent(transform.GetChild(0).GetChild(0));
            // First sibling puts the newest pair at the start of the holder's child order.
            target.transform.SetAsFirstSibling();
            iTween.ScaleTo(target, iTween.Hash("scale", Vector3.one,
                "time", 0.5f,
                "onComplete", "OnCompleteScale",
                "onCompleteTarget", this.gameObject,
                "onCompleteParams", target));

			EventManager.Instance.Dispatch(new CorrectEvent());
		}

        private void OnCompleteScale(GameObject target)
        {
            if (!target.GetComponent<Pair>().IsCorrect) target.GetComponent<Pair>().enabled = true;
        }


    }
}

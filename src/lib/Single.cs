/*
 * A selectable item in a pairing activity whose second child is a cover revealed on hover. A click
 * dispatches a reused MakePairEvent with the pressed object, plus a click sound event. While the
 * item is not selected, pointer enter tweens the cover's fill and alpha down to 0 and rotates it
 * to rotateAmount, and pointer exit tweens them back to 1, 1 and 0. ResetEffect snaps the cover
 * back and clears the selected flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
   public class Single : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public int pairId;
        public Vector3 startPosition { get; set; }
        public Vector3 initPosition { get; set; }

        public bool selected { get; set; }
        public bool primary;

        public bool fillEffect;
        public bool rotateEffect;

        [Header("Reveal ActivityEffect")]
        public bool alphaEffect = true;
        /// <summary>
        /// Length in seconds of each hover tween, limited to 0 through 10 in the inspector.
        /// </summary>
        [Range(0, 10)]
        [SerializeField]
        float effectDuration = 0.3f;
        public int rotateAmount = 90;

        [Space(20)]
        public AudioClip clickSound;

        /// <summary>
        /// One event instance is reused, and its target is overwritten on every click.
        /// </summary>
        MakePairEvent makePairEvent = new MakePairEvent();

        private void Awake()
        {
            initPosition = transform.localPosition;
            startPosition = transform.localPosition;
        }


        public void OnPointerClick(PointerEventData eventData)
        {
            makePairEvent.target = eventData.pointerPress;
            EventManager.Instance.Dispatch(makePairEvent);
			EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
		}

        private void OnCompleteScaleTween()
        {
            this.enabled = true;

            // As first sibling it is drawn behind its later UI siblings.
            transform.SetAsFirstSibling();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!selected)
            {
                if (fillEffect)
                    FillAmountEffect(0);
                if (alphaEffect)
                    AlphaOverEffect(0);
                 if (rotateEffect)
                    RotateAroundEffect(rotateAmount);
            }

        }

        public void AlphaOverEffect(int to)
        {
            // Each tween starts from the cover's current value, so leaving mid-tween reverses from
            // where the cover is; iTween calls the named update method on this object with each
            // step.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", transform.GetChild(1).GetComponent<CanvasGroup>().alpha,
                "to", to,
                "time", effectDuration,
                "onUpdateTarget", gameObject,
                "onUpdate", "onTweenAlphaUpdate"));
        }

        public void FillAmountEffect(int to)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", transform.GetChild(1).GetComponent<Image>().fillAmount,
                "to", to,
                "time", effectDuration,
                "onUpdateTarget", gameObject,
                "onUpdate", "onTweenFillUpdate"));
        }

        public void RotateAroundEffect(int to)
        {
            // With the default rotateAmount of 90, entering turns the cover's world y angle from
            // its current value to 90, and exiting turns it back to 0.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", transform.GetChild(1).transform.eulerAngles.y,
                "to", to,
                "time", effectDuration,
                "onUpdateTarget", gameObject,
                "onUpdate", "onTweenRotateUpdate"));
        }

        void onTweenAlphaUpdate(float value)
        {
            transform.GetChild(1).GetComponent<CanvasGroup>().alpha = value;
        }

        void onTweenFillUpdate(float value)
        {
            transform.GetChild(1).GetComponent<Image>().fillAmount = value;
        }

        void onTweenRotateUpdate(float value)
        {
            // Only the y angle is replaced; x and z are kept.
            transform.GetChild(1).transform.eulerAngles = new Vector3(transform.GetChild(1).transform.eulerAngles.x, value, transform.GetChild(1).transform.eulerAngles.z);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!selected)
            {
                if (fillEffect)
                    FillAmountEffect(1);
                if (alphaEffect)
                    AlphaOverEffect(1);
                if (rotateEffect)
                    RotateAroundEffect(0);
            }
        }

        public void ResetEffect()
        {
            // Sets the final values directly, with no tween.
            transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
            transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 1;
            transform.GetChild(1).transform.eulerAngles = Vector3.zero;
            selected = false;
        }

    }
}

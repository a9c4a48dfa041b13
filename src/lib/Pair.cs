/*
 * A pair object holding up to two tiles; clicking it cancels the pair. CancelPair sends each tile
 * to the ancestor four levels up, resets its effect and tweens it back to its startPosition at
 * full scale. It then deactivates itself, dispatches DestroyPairEvent with itself as target and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    public class Pair : MonoBehaviour, IPointerClickHandler
    {
        private Transform aSingle;
        private DestroyPairEvent destroyPairEvent = new DestroyPairEvent();
        public bool IsCorrect;

        /// <summary>
        /// Starts disabled and not correct; Match sets IsCorrect on matched pairs.
        /// </summary>
        void Awake() {
            enabled = false;
            IsCorrect = false;
        }

        public void OnPointerClick(PointerEventData eventData) {
            CancelPair();
        }
        public virtual void CancelPair() {
            IsCorrect = false;
            // Each SetParent takes child 0 out of this transform, so the loop ends once every tile
            // is moved.
            while( transform.childCount != 0 ) {
                aSingle = transform.GetChild(0);
                aSingle.SetParent(transform.parent.parent.parent.parent);
                aSingle.GetComponent<Single>().ResetEffect();
                aSingle.SetAsLastSibling();
                iTween.MoveTo(aSingle.gameObject, iTween.Hash("position", aSingle.GetComponent<Single>().startPosition, "time", 0.5f, "islocal", true));
                iTween.ScaleTo(aSingle.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "islocal", true, "onComplete", "OnCompleteScaleTween", "onCompleteTarget", aSingle.gameObject));
            }
            // Deactivating before the dispatch lets Match's handler see the pair as inactive and
            // create a replacement.
            gameObject.SetActive(false);
            destroyPairEvent.target = gameObject;
            EventManager.Instance.Dispatch(destroyPairEvent);
            Destroy(gameObject);
        }
    }
}

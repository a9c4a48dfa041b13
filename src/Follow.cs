using UnityEngine;
using DG.Tweening;
public class Follow : MonoBehaviour {

			public Transform target;
			private Tweener tween;
			private Vector3 targetLastPos;
	
			// Use this for initialization
			void Start () {
				// The tween is kept after it completes, so it can be restarted with a new end
				// value.
				tween = transform.DOMove(target.position, 2f, false).SetAutoKill(false);
				targetLastPos = target.position;
			}
	
			// Update is called once per frame
			void Update () {
				// The tween is retargeted only when the target has moved. Each restart runs the
				// full 2 s from the current position.
				if (targetLastPos == target.position) return;
				tween.ChangeEndValue(target.position, true).Restart();
				targetLastPos = target.position;
			}

}

using UnityEngine;
using UnityEngine.UI;

public class IgnoreZeroAlpha : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // With threshold 1, only fully opaque pixels take clicks. This requires a readable sprite
        // texture.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 1f;
	}
	

}

/*
 * Keeps a shadow image under a target horizontally and fades it by the target's height above it.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;

public class ShadowFollow : MonoBehaviour
{
    [SerializeField]
    private Transform objectToFollow;

    private Vector3 newPos;
    private float objectHalfHeight;

    void Start()
    {
        objectHalfHeight = objectToFollow.GetComponent<RectTransform>().sizeDelta.y / 2;
    }

    
    void Update()
    {
        if (objectToFollow)
        {
            newPos = new Vector3(objectToFollow.position.x, transform.position.y, transform.position.z);
            transform.position = newPos;
            // The vertical gap is clamped between half the target height and 200 units more, then
            // remapped from that range onto alpha 1 to 0. With a height of 100, a gap of 20 clamps
            // to 50, the start of the range.
            float _alpha = Mathf.Clamp(objectToFollow.position.y - transform.position.y, objectHalfHeight, objectHalfHeight + 200);
            GetComponent<Image>().color = new Color(1, 1, 1,(_alpha.Remap(objectHalfHeight, objectHalfHeight + 200,
                1, 0)));
        }
    }
}

/*
 * Hangs this weight from a rope end by adding a hinge joint whose connected anchor sits
 * distanceFromChainEnd below the end body.
 */
using UnityEngine;

public class Weight : MonoBehaviour
{



    public float distanceFromChainEnd = 0.45f;
    public void ConnectRopeEnd(Rigidbody2D endRB)
    {
        HingeJoint2D hj = gameObject.AddComponent<HingeJoint2D>();
        hj.autoConfigureConnectedAnchor = false;
        hj.connectedBody = endRB;
        hj.anchor = Vector2.zero;
        hj.connectedAnchor = new Vector2(0, -distanceFromChainEnd);
    }





}

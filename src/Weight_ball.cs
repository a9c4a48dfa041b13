/*
 * Hangs the ball from a rope end by adding a hinge joint with its connected anchor 0.4 below the
 * end body by default.
 */
using UnityEngine;

public class Weight_ball : MonoBehaviour
{

    public float distanceFromChainEnd = 0.4f;
    public void ConnectRopeEnd(Rigidbody2D endRB)
    {
        HingeJoint2D hj = gameObject.AddComponent<HingeJoint2D>();
        hj.autoConfigureConnectedAnchor = false;
        hj.connectedBody = endRB;
        hj.anchor = Vector2.zero;
        hj.connectedAnchor = new Vector2(0, -distanceFromChainEnd);
    }


}

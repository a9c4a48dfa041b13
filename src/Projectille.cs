using UnityEngine;

/// <summary>
/// Fires a ball from the gun at each click while aiming; the ball's collisions drive the items,
/// bottles, rabbit, turtle and target. RandomIndex picks the ball, and the cursor is the aiming one.
/// </summary>
public class Projectille : MonoBehaviour
{
    public static Projectille MyVars;

    public GameObject[] Balls;
    public Transform ShootPoint;
    public float ShootForce;
    public int RandomIndex;

    public Texture2D cursorTexture;
    public Vector2 hotSpot;
    public CursorMode cursorMode;

    void Awake()
    {
        MyVars = this;
    }

    void Update()
    {
        if (GunScript.MyVars.CanAim && Input.GetMouseButtonDown(0))
        {
            GameObject ball = Instantiate(Balls[RandomIndex], ShootPoint.position, ShootPoint.rotation);
            ball.GetComponent<Rigidbody>().AddForce(ShootPoint.forward * ShootForce, ForceMode.Impulse);
        }
    }
}

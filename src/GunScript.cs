using UnityEngine;

/// <summary>
/// The shooting game's gun; it turns toward the aim point only while CanAim is set.
/// </summary>
public class GunScript : MonoBehaviour
{
    public static GunScript MyVars;
    public bool CanAim;
    public Transform AimPoint;

    void Awake()
    {
        MyVars = this;
    }

    void Update()
    {
        if (CanAim)
        {
            transform.LookAt(AimPoint);
        }
    }
}

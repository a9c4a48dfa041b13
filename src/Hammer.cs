using UnityEngine;

/// <summary>
/// The whack game's hammer; it strikes while the pointer is held down on it.
/// </summary>
public class Hammer : MonoBehaviour
{
    public bool hitByMouse;
    public Animator anim;

    void Update()
    {
        anim.SetBool("hit", hitByMouse);
    }
}

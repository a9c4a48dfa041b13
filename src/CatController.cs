using UnityEngine;

/// <summary>
/// The kitty game's cat: it walks left or right between the limits while an on-screen arrow is
/// held.
/// </summary>
public class CatController : MonoBehaviour
{
    [Range(1, 30)]
    public float moveSpeed = 3;
    public Transform leftLimit, rightLimit;

    private bool moveByMouse;
    private int moveDirection;

    void Update()
    {
        if (!moveByMouse)
            return;

        Vector3 delta = Vector3.right * Time.deltaTime * moveDirection * moveSpeed;
        if ((transform.position.x + delta.x) > leftLimit.position.x && (transform.position.x + delta.x) < rightLimit.position.x)
        {
            transform.Translate(delta);
        }
    }

    public void StopMovingByMouse()
    {
        moveByMouse = false;
    }

    public void MoveByMouseDown(int moveX)
    {
        moveByMouse = true;
        moveDirection = moveX;
    }
}

/*
 * Destroys any object tagged Bullet that enters this object's trigger collider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class BulletDestroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider c) {
        if (c.CompareTag("Bullet")) {
            Destroy(c.gameObject);
        }
    }
}

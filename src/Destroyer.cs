/*
 * Destroys every object that enters this object's trigger, whatever its tag.
 */
using UnityEngine;
public class Destroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider c) {
        Destroy(c.gameObject);
    }
}

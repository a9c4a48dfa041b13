/*
 * Lets the user drag an object with the mouse while it keeps its depth from the camera and the
 * point where it was grabbed.
 */
using UnityEngine;

public class DragTarget : MonoBehaviour
{
    Transform t;
    Camera mainCam;
    Vector3 offset;

    void Start()
    {
        t = transform;
        mainCam = Camera.main;
    }

    void OnMouseDown()
    {
        Vector2 screenPoint = Input.mousePosition;
        // Reuses the object's own screen depth, so the unprojected point stays in the object's
        // plane.
        float z = mainCam.WorldToScreenPoint(t.position).z;
        Vector3 pos = mainCam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z));
        // Keeps the grab point, so the object doesn't snap its pivot to the cursor.
        offset = t.position - pos;
    }

    void OnMouseDrag()
    {
        Vector2 screenPoint = Input.mousePosition;
        float z = mainCam.WorldToScreenPoint(t.position).z;
        Vector3 pos = mainCam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z));
        t.position = pos + offset;
    }
}

// Plain stand-in of Unity's Camera: renders nothing. Camera.main is the first active, enabled camera tagged
// "MainCamera" (else the first active, enabled camera). Screen and world points map through a plain orthographic view
// that ignores the camera's rotation:
//   world = camera position + (screen.xy - screen centre) / pixelsPerUnit, world.z = camera z + screen.z
//   pixelsPerUnit = Screen.height / (2 * orthographic size 5) = 108
// WorldToScreenPoint is its exact inverse, so screen.z is the distance in z in front of the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2f * m_OrthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float ppu = PixelsPerUnit;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) / ppu,
                               cam.y + (position.y - Screen.height / 2f) / ppu,
                               cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float ppu = PixelsPerUnit;
            return new Vector3(Screen.width / 2f + (position.x - cam.x) * ppu,
                               Screen.height / 2f + (position.y - cam.y) * ppu,
                               position.z - cam.z);
        }
    }
}

// Plain stand-in of Unity's Camera: renders nothing. Camera.main is the first active, enabled camera tagged
// "MainCamera" (else the first active, enabled camera). Screen and world points map through a plain orthographic view
// that ignores the camera's rotation:
//   world = camera position + (screen.xy - screen centre) / pixelsPerUnit, world.z = camera z + screen.z
//   pixelsPerUnit = Screen.height / (2 * orthographicSize)   (1080 / 10 = 108 by default)
// WorldToScreenPoint is its exact inverse, so screen.z is the distance in z in front of the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] bool m_Orthographic = true;
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        [SerializeField] float m_Depth;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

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

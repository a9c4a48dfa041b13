// Plain stand-ins of Unity's Renderer, MeshRenderer, SpriteRenderer, LineRenderer, TextMesh, Canvas and CanvasGroup:
// they hold their values and draw nothing. Canvas.ForceUpdateCanvases does nothing (no layout runs here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material material { get { return m_Material; } set { m_Material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class LineRenderer : Renderer
    {
        // Unity's default line: two points, (0,0,0) and (0,0,1), in world space.
        [SerializeField] List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.forward };
        [SerializeField] int m_NumCapVertices;
        [SerializeField] bool m_UseWorldSpace = true;

        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                while (m_Positions.Count > value) m_Positions.RemoveAt(m_Positions.Count - 1);
                while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
            }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }

        public int numCapVertices { get { return m_NumCapVertices; } set { m_NumCapVertices = value; } }
        public bool useWorldSpace { get { return m_UseWorldSpace; } set { m_UseWorldSpace = value; } }

        // Obsolete in Unity; with no line drawn, the width is not kept.
        public void SetWidth(float start, float end)
        {
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    // Alpha, raycast blocking and interactability of a UI subtree; UI code that honours them reads them from here.
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp(value, 0f, 1f); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }
}

// Plain stand-ins of Unity's Renderer, MeshRenderer, SpriteRenderer, LineRenderer, TextMesh, Canvas and CanvasGroup:
// they hold their values and draw nothing. Canvas.ForceUpdateCanvases does nothing (no layout runs here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [SerializeField] int m_SortingOrder;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material material { get { return m_Material; } set { m_Material = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_FlipX;
        [SerializeField] bool m_FlipY;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool flipX { get { return m_FlipX; } set { m_FlipX = value; } }
        public bool flipY { get { return m_FlipY; } set { m_FlipY = value; } }
    }

    public class LineRenderer : Renderer
    {
        // Unity's default line: two points, (0,0,0) and (0,0,1), width 1, in world space.
        [SerializeField] List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.forward };
        [SerializeField] float m_StartWidth = 1f;
        [SerializeField] float m_EndWidth = 1f;
        [SerializeField] Color m_StartColor = Color.white;
        [SerializeField] Color m_EndColor = Color.white;
        [SerializeField] int m_NumCapVertices;
        [SerializeField] int m_NumCornerVertices;
        [SerializeField] bool m_UseWorldSpace = true;
        [SerializeField] bool m_Loop;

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
        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Count; i++) m_Positions[i] = positions[i];
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = 0;
            for (; n < positions.Length && n < m_Positions.Count; n++) positions[n] = m_Positions[n];
            return n;
        }

        public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
        public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
        public Color endColor { get { return m_EndColor; } set { m_EndColor = value; } }
        public int numCapVertices { get { return m_NumCapVertices; } set { m_NumCapVertices = value; } }
        public int numCornerVertices { get { return m_NumCornerVertices; } set { m_NumCornerVertices = value; } }
        public bool useWorldSpace { get { return m_UseWorldSpace; } set { m_UseWorldSpace = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        // Obsolete in Unity; sets startWidth and endWidth.
        public void SetWidth(float start, float end)
        {
            m_StartWidth = start;
            m_EndWidth = end;
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize;
        [SerializeField] float m_CharacterSize = 1f;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] TextAnchor m_Anchor = TextAnchor.UpperLeft;
        [SerializeField] Font m_Font;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public float characterSize { get { return m_CharacterSize; } set { m_CharacterSize = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public TextAnchor anchor { get { return m_Anchor; } set { m_Anchor = value; } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        [SerializeField] RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] int m_SortingOrder;
        [SerializeField] float m_ScaleFactor = 1f;
        [SerializeField] Camera m_Camera;

        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = value; } }
        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }

        public static void ForceUpdateCanvases() { }
    }

    // Alpha, raycast blocking and interactability of a UI subtree; UI code that honours them reads them from here.
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        [SerializeField] bool m_IgnoreParentGroups;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp(value, 0f, 1f); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}

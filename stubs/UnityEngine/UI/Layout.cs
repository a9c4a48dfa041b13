// Plain stand-ins of Unity UI's HorizontalLayoutGroup and LayoutRebuilder (namespace UnityEngine.UI). With no
// rendering they keep their settings as data and move or resize nothing: the host places the objects whose
// positions the code reads.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected float m_Spacing = 0;

        public RectOffset padding { get => m_Padding; }
        public float spacing { get => m_Spacing; set => m_Spacing = value; }
    }

    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

// Plain stand-in of Unity UI's ScrollRect (namespace UnityEngine.UI): with no layout, the vertical normalized scroll
// position is kept as data (0..1; 1 = top, as in Unity; a new one is at the top); content is not moved.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public float verticalNormalizedPosition
        {
            get => m_NormalizedPosition.y;
            set => m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, Mathf.Clamp01(value));
        }
    }
}

// Plain stand-ins of Unity UI's Mask and RectMask2D (namespace UnityEngine.UI): nothing is drawn, so nothing is
// clipped; they are components that keep their setting.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        [SerializeField] private bool m_ShowMaskGraphic = true;

        public bool showMaskGraphic { get => m_ShowMaskGraphic; set => m_ShowMaskGraphic = value; }
    }

    public class RectMask2D : UIBehaviour { }
}

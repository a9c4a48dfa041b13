// Plain stand-in of TextMeshPro's TextMeshProUGUI (namespace TMPro): keeps text, colour and font material as data;
// nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected Material m_fontMaterial;

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public virtual Material fontMaterial
        {
            get => m_fontMaterial;
            set => m_fontMaterial = value;
        }
    }
}

// Plain stand-in of TextMeshPro's text components (namespace TMPro): TMP_Text and TextMeshProUGUI keep text, colour,
// font size and font material as data; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected float m_fontSize = 36;
        [SerializeField] protected Material m_fontMaterial;

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public float fontSize { get => m_fontSize; set => m_fontSize = value; }

        public virtual Material fontMaterial
        {
            get => m_fontMaterial;
            set => m_fontMaterial = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

// Plain stand-in of Unity UI's Text (namespace UnityEngine.UI): text and font settings as data. Its preferred size is
// the plain measure of UnityEngine.TextGenerator (characters x font size x 0.5 for the longest line; lines x font
// size x line spacing), from the same settings GetGenerationSettings gives, so both measures agree.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private TextAnchor m_Alignment;

        private TextGenerator m_TextCache;

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }

        public TextGenerator cachedTextGenerator => m_TextCache ??= new TextGenerator();

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                fontSize = m_FontSize,
                lineSpacing = m_LineSpacing,
            };
        }

        public virtual float preferredWidth => cachedTextGenerator.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));

        public virtual float preferredHeight => cachedTextGenerator.GetPreferredHeight(m_Text, GetGenerationSettings(Vector2.zero));
    }
}

// Plain stand-in of Unity UI's Text (namespace UnityEngine.UI): text and font settings as data. Its preferred size is
// the plain measure of UnityEngine.TextGenerator (characters x font size x 0.5 for the longest line; lines x font
// size x line spacing), from the same settings GetGenerationSettings gives, so both measures agree.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private bool m_ResizeTextForBestFit;
        [SerializeField] private int m_ResizeTextMinSize = 10;
        [SerializeField] private int m_ResizeTextMaxSize = 40;

        private TextGenerator m_TextCache;

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public Font font { get => m_Font; set => m_Font = value; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
        public float lineSpacing { get => m_LineSpacing; set => m_LineSpacing = value; }
        public bool supportRichText { get => m_RichText; set => m_RichText = value; }
        public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
        public bool resizeTextForBestFit { get => m_ResizeTextForBestFit; set => m_ResizeTextForBestFit = value; }
        public int resizeTextMinSize { get => m_ResizeTextMinSize; set => m_ResizeTextMinSize = value; }
        public int resizeTextMaxSize { get => m_ResizeTextMaxSize; set => m_ResizeTextMaxSize = value; }

        public TextGenerator cachedTextGenerator => m_TextCache ??= new TextGenerator();

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = m_Font,
                fontSize = m_FontSize,
                fontStyle = m_FontStyle,
                lineSpacing = m_LineSpacing,
                richText = m_RichText,
                textAnchor = m_Alignment,
                color = color,
                scaleFactor = 1f,
                resizeTextForBestFit = m_ResizeTextForBestFit,
                resizeTextMinSize = m_ResizeTextMinSize,
                resizeTextMaxSize = m_ResizeTextMaxSize,
                updateBounds = false,
                pivot = new Vector2(0.5f, 0.5f),
                generateOutOfBounds = true,
            };
        }

        public virtual float preferredWidth => cachedTextGenerator.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));

        public virtual float preferredHeight => cachedTextGenerator.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform != null ? rectTransform.rect.size.x : 0f, 0f)));
    }
}

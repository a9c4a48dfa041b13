// Plain stand-ins of Unity's TextGenerator, TextGenerationSettings, TextAnchor, FontStyle and Font: no glyphs are laid
// out. A text's preferred width is a plain measure: characters x font size x 0.5 (the longest line); its preferred
// height is lines x font size x line spacing. A font size of 0 counts as 14 (Unity's default Text size).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public class Font : Object
    {
        public int fontSize { get; set; }
        public bool dynamic { get; set; } = true;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public class TextGenerator
    {
        public TextGenerator() { }

        public TextGenerator(int initialCapacity) { }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            int longest = 0;
            foreach (string line in Lines(str))
                if (line.Length > longest) longest = line.Length;
            return longest * FontSize(settings) * 0.5f;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float spacing = settings.lineSpacing > 0f ? settings.lineSpacing : 1f;
            return Lines(str).Length * FontSize(settings) * spacing;
        }

        static string[] Lines(string str)
        {
            return (str ?? "").Split('\n');
        }

        static int FontSize(TextGenerationSettings settings)
        {
            return settings.fontSize > 0 ? settings.fontSize : 14;
        }
    }
}

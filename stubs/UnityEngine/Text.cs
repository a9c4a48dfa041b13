// Plain stand-ins of Unity's TextGenerator, TextGenerationSettings and TextAnchor: no glyphs are laid out. A text's
// preferred width is a plain measure: characters x font size x 0.5 (the longest line); its preferred height is
// lines x font size x line spacing. A font size of 0 counts as 14 (Unity's default Text size).
namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleLeft = 3,
        LowerCenter = 7, LowerRight = 8
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
    }

    public class TextGenerator
    {
        public TextGenerator() { }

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

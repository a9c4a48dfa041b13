using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// Small utility methods, called both as extension and as static methods.
    /// </summary>
    public static class ExtensionManager
    {
        /// <summary>
        /// Sets the alpha (0–1) of a graphic's colour.
        /// </summary>
        public static void ChangeAlpha<T>(this T g, float alpha) where T : Graphic
        {
            Color color = g.color;
            color.a = alpha;
            g.color = color;
        }

        public static string UppercaseFirst(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        public static string LowercaseFirst(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            return char.ToLower(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Sets the alpha of the object's own graphics, on a 0–255 scale; its children (a tile's
        /// text) keep theirs.
        /// </summary>
        public static void SetAlpha(this GameObject go, float a)
        {
            foreach (Graphic graphic in go.GetComponents<Graphic>())
            {
                graphic.ChangeAlpha(a / 255f);
            }
        }

        /// <summary>
        /// Puts the list in random order, in place.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }

        /// <summary>
        /// Maps v linearly from the range from1–to1 to the range from2–to2.
        /// </summary>
        public static float Remap(this float v, float from1, float to1, float from2, float to2)
        {
            return (v - from1) / (to1 - from1) * (to2 - from2) + from2;
        }
    }
}

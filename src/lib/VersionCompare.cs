/*
 * Compares dotted version strings part by part and returns true when the first is later than or
 * equal to the second.
 */
using System;
using System.Linq;

namespace lib
{
    public class VersionCompare
    {
        public static bool IsVersionLater(string v1, string v2)
        {
            string[] v1Parts = v1.Split('.');
            string[] v2Parts = v2.Split('.');

            int maxLength = Math.Max(v1Parts.Length, v2Parts.Length);
            int[] v1Numbers = new int[maxLength];
            int[] v2Numbers = new int[maxLength];

            Array.Clear(v1Numbers, 0, maxLength);
            Array.Clear(v2Numbers, 0, maxLength);

            int i = 0;
            foreach (var part in v1Parts)
            {
                // Missing parts stay zero, so "1.2" equals "1.2.0". A part that doesn't parse is
                // marked -999 and skipped in the comparison, so "1.x.3" against "1.5.2" is decided
                // by 3 > 2.
                if (!int.TryParse(part, out v1Numbers[i]))
                {
                    v1Numbers[i] = -999;
                }
                i++;
            }
            i = 0;
            foreach (var part in v2Parts)
            {
                if (!int.TryParse(part, out v2Numbers[i]))
                {
                    v2Numbers[i] = -999;
                }
                i++;
            }

            for (i = 0; i < maxLength; i++)
            {
                if (v1Numbers[i] == -999 || v2Numbers[i] == -999)
                {
                    continue;
                }
                else if (v1Numbers[i] < v2Numbers[i])
                {
                    return false;
                }
                else if (v1Numbers[i] > v2Numbers[i])
                {
                    return true;
                }
            }

            return true; // versions are equal
        }

    }
}

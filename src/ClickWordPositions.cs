/*
 * Builds a row of local positions centred on zero for click words, with alternating heights.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickWordPositions : MonoBehaviour
{
    public List<Vector3> clickWordPositions = new List<Vector3>();

    /// <summary>
    /// Appends and never clears: amount 4 and width 100 give x = -150, -50, 50, 150; even indexes
    /// take y = displacement, odd ones y = 35.
    /// </summary>
    public void Generate(int amount, float width, float displacement)
    {
        List<float> offsets = new List<float>();

        for (int i = 0; i < amount; i++)
        {
            offsets.Add(i - ((amount / 2f) - .5f));

            float pos = 0f;

            if (i % 2 == 0) pos = displacement;
            else pos = 35;

            clickWordPositions.Add(new Vector3(offsets[i] * width, pos, 0));
        }
    }
}

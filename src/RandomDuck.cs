using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random order of the shooting game's targets, drawn by the shuffle of GenerateDrags.
/// </summary>
public class RandomDuck : GenerateDrags
{
    public static new RandomDuck MyVars;

    /// <summary>
    /// The shuffled target indexes, 0..count-1 each once.
    /// </summary>
    public List<int> DuckfinishedList
    {
        get { return FinishedList; }
    }

    void Awake()
    {
        MyVars = this;
    }

    /// <summary>
    /// Called again on each restart, so both lists start over before the draw.
    /// </summary>
    public void GenerateCustomRandom(int count)
    {
        TotalItems = count;
        uniqueNumbers.Clear();
        FinishedList.Clear();
        GenerateCustomRandom();
    }
}

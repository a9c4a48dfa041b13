using lib;
using System.Collections.Generic;
using UnityEngine;

// This class holds an element of Multiple Choice activity where player may select an answer
public class McPanelFrog : McPanel
{
    /// <summary>
    /// Public, so Unity serializes it. It starts empty until filled in the Inspector.
    /// </summary>
    public List<Answer> answersTextList = new List<Answer>();
}

/*
 * Holds the sentences, with their words separated by '#', and the indexes of sentences whose first
 * word keeps its capital.
 */
using System.Collections.Generic;
using UnityEngine;
using lib;


public class UnscrambleData : MonoBehaviour 
{
    [TextArea(3,3)]
    public List<string> listOfSentences;
    [Tooltip("i.e. if the first word is a name")]
    public List<int> dontLowercaseFirst;
}

/*
 * Holds a question's number label and the sentence objects that MainScript and DropDownScript
 * iterate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Question : MonoBehaviour
{
    public Text Number;
    public List<GameObject> sentencesList;
}

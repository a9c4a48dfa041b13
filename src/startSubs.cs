/*
 * Starts the subtitle loop once; this relies on SubtitleDisplayer setting Instance in its Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class startSubs : MonoBehaviour
{
    void Start()
    {
        SubtitleDisplayer.Instance.StartSubs();
    }
}

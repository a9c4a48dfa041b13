using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "download all" button; the downloaders add their files to it in Start.
/// </summary>
public class DownloadAllLessons : MonoBehaviour
{
    public List<DLC> files = new List<DLC>();
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "delete all" button; the downloaders add their files to it in Start.
/// </summary>
public class DeleteAllLessons : MonoBehaviour
{
    public List<DLC> files = new List<DLC>();
}

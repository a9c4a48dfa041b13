using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The download panel of one set of lesson packs. Each file's downloaded state is kept through
/// SaveLoadManager under its file name.
/// </summary>
public class LessonDownloader : MonoBehaviour
{
    public List<DLC> files = new List<DLC>();

    protected virtual void Awake()
    {
        // Takes each file's recorded state; a file never recorded keeps its flag.
        foreach (DLC dlc in files)
        {
            SaveLoadManager.Instance.Load(dlc.fileName, dlc);
        }
    }
}

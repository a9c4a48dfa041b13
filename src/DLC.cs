using System;

/// <summary>
/// One lesson-pack file, e.g. "lesson1.zip", unpacked into the folder DEFAULT_PATH/lesson1.
/// </summary>
[Serializable]
public class DLC
{
    public string fileName;
    public bool isDownloaded;
}

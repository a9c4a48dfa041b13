using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Lazily created app-wide settings.
/// </summary>
public class MainSettings
{
    private static MainSettings instance;

    public static MainSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MainSettings();
            }
            return instance;
        }
    }

    /// <summary>
    /// The content folder: the vocabulary file in Assets/, the videos and one folder per lesson
    /// pack. By default the data folder shipped with the code (src/Data), found from the folder the
    /// program runs in upwards.
    /// </summary>
    public string DEFAULT_PATH = FindDataPath();

    /// <summary>
    /// The word list opens in favourites mode and Back returns to the vocabulary.
    /// </summary>
    public bool favouriteIsOn;

    /// <summary>
    /// The lesson packs ship with the program: a pack counts as installed when its folder exists.
    /// </summary>
    public bool EMBEDDED_ASSETS = true;

    static string FindDataPath()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "src", "Data")))
        {
            dir = dir.Parent;
        }
        return dir != null ? Path.Combine(dir.FullName, "src", "Data").Replace("\\", "/") : Application.persistentDataPath;
    }
}

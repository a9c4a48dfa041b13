using System;
using System.Collections.Generic;
using lib;
using UnityEngine;

/// <summary>
/// Lazily created store of save objects by key, over lib.Storage (PlayerPrefs and JsonUtility).
/// Activity saves are keyed lessonID + sceneID; the keys saved are kept in an index, so that a
/// lesson's saves can be wiped.
/// </summary>
public class SaveLoadManager
{
    private static SaveLoadManager instance;

    public static SaveLoadManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SaveLoadManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The current lesson, "L1", "L2", … as named in the vocabulary file. The lesson menu sets it.
    /// </summary>
    public string lessonID;

    const string KeysSave = "SaveLoadManagerKeys";

    [Serializable]
    class SavedKeys
    {
        public List<string> keys = new List<string>();
    }

    /// <summary>
    /// Overwrites the fields of target in place; a key never saved leaves it unchanged.
    /// </summary>
    public void Load<T>(string key, T target)
    {
        Storage.Instance.LoadData(key, target);
    }

    public void Save<T>(string key, T data)
    {
        Storage.Instance.SaveData(key, data);

        SavedKeys savedKeys = new SavedKeys();
        Storage.Instance.LoadData(KeysSave, savedKeys);
        if (!savedKeys.keys.Contains(key))
        {
            savedKeys.keys.Add(key);
            Storage.Instance.SaveData(KeysSave, savedKeys);
        }
    }

    /// <summary>
    /// Deletes every save whose key is the lesson ID followed by a scene ID. A digit right after
    /// the ID belongs to another lesson ("L1" does not wipe "L12…").
    /// </summary>
    public void DeleteLesson(string lessonID)
    {
        SavedKeys savedKeys = new SavedKeys();
        Storage.Instance.LoadData(KeysSave, savedKeys);

        foreach (string key in savedKeys.keys.ToArray())
        {
            if (key.StartsWith(lessonID) && (key.Length == lessonID.Length || !char.IsDigit(key[lessonID.Length])))
            {
                Storage.Instance.DeleteData(key);
                savedKeys.keys.Remove(key);
            }
        }
        Storage.Instance.SaveData(KeysSave, savedKeys);
    }

    /// <summary>
    /// Records a lesson pack file, keyed by its file name.
    /// </summary>
    public void SaveDLC<T>(string fileName, T dlc)
    {
        Storage.Instance.SaveData(fileName, dlc);
    }

    public void DeleteDLC(string fileName)
    {
        Storage.Instance.DeleteData(fileName);
    }
}

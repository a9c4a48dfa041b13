/*
 * With embedded assets, each file is marked downloaded or not, by whether its unpacked folder
 * exists, before the base Awake runs. On Start, the files are appended, in order, to the
 * download-all and delete-all lists.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class XmasDownloader : LessonDownloader
{

    protected override void Awake()
    {
        if (MainSettings.Instance.EMBEDDED_ASSETS)
            files.ForEach(setFilesReady);
        base.Awake();
    }
    private void Start()
    {
        foreach (DLC element in files)
        {
            FindObjectOfType<DownloadAllLessons>().files.Add(element);
            FindObjectOfType<DeleteAllLessons>().files.Add(element);
        }
    }

    private void setFilesReady(DLC dlc)
    {
        var path = Path.Combine(MainSettings.Instance.DEFAULT_PATH, dlc.fileName).Replace("\\","/");
        
        // The extension is dropped, so "lesson.zip" is checked as the folder DEFAULT_PATH +
        // "/lesson".
        if (Directory.Exists(MainSettings.Instance.DEFAULT_PATH + "/" + Path.GetFileNameWithoutExtension(path)) == true)
        {
            dlc.isDownloaded = true;
            SaveLoadManager.Instance.SaveDLC(dlc.fileName, dlc);
        }
        else
        {
            dlc.isDownloaded = false;
            SaveLoadManager.Instance.DeleteDLC(dlc.fileName);
        }   
    }
}

/*
 * With embedded assets, each file is marked downloaded or not, by whether its unpacked folder
 * exists, before the base Awake runs. On Start, the files are put at the front of the download-all
 * and delete-all lists.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class WelcomeDownloader : LessonDownloader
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
            // Inserting each one at index 0 reverses their order, so files A, B end up as B, A.
            FindObjectOfType<DownloadAllLessons>().files.Insert(0, element);
            FindObjectOfType<DeleteAllLessons>().files.Insert(0, element);
        }
    }

    

    private void setFilesReady(DLC dlc)
    {
        var path = Path.Combine(MainSettings.Instance.DEFAULT_PATH, dlc.fileName).Replace("\\","/");
        
        // For a fileName of "lesson.zip" the folder checked is DEFAULT_PATH + "/lesson", and the
        // saved DLC record follows the result.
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

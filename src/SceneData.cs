using lib;
using UnityEngine;

/// <summary>
/// Names the lesson and scene of an activity scene and holds its ActivityData, which is loaded in
/// Awake (before any Start reads the score) and stored when the scene is left.
/// </summary>
public class SceneData : MonoBehaviour
{
    public ActivityData activityData = new ActivityData();
    public string lessonID;
    public string sceneID;
    public bool enableSave;

    void Awake()
    {
        if (enableSave)
        {
            SaveLoadManager.Instance.Load(lessonID + sceneID + "ActivityData", activityData);
        }
    }

    void OnDestroy()
    {
        if (enableSave)
        {
            SaveLoadManager.Instance.Save(lessonID + sceneID + "ActivityData", activityData);
        }
    }
}

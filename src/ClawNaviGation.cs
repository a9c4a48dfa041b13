using lib;
using UnityEngine;

/// <summary>
/// The claw game's manager: keeps the game's save per lesson and scene and starts the intro.
/// </summary>
public class ClawNaviGation : MonoBehaviour
{
    [HideInInspector] public SoccerSave Save = new SoccerSave();
    [HideInInspector] public SceneData SD;
    public StartClawManager startClawManager;

    void Start()
    {
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        StartCoroutine(startClawManager.StartMainGame());
    }

    private void OnDestroy()
    {
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}

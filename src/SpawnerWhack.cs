using lib;
using UnityEngine;

/// <summary>
/// The whack game's spawner and manager: keeps the game's save per lesson and scene and starts the
/// intro.
/// </summary>
public class SpawnerWhack : MonoBehaviour
{
    [HideInInspector] public SoccerSave Save = new SoccerSave();
    [HideInInspector] public SceneData SD;
    public StartManagerWhack startManagerWhack;

    void Start()
    {
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        StartCoroutine(startManagerWhack.MyStartMngr());
    }

    private void OnDestroy()
    {
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}

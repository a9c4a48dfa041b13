using System.Collections;
using lib;
using UnityEngine;

/// <summary>
/// The air hockey game's manager: keeps the game's save per lesson and scene; the match starts
/// once the intro is over.
/// </summary>
public class AirHockeyManager : MonoBehaviour
{
    [HideInInspector] public SoccerSave Save = new SoccerSave();
    [HideInInspector] public SceneData SD;
    public bool gameStarted;

    /// <summary>
    /// Loaded in Awake, because StartAirManager reads the save in its Start.
    /// </summary>
    void Awake()
    {
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        SaveLoadManager.Instance.Load<SoccerSave>(SD.lessonID + SD.sceneID, Save);
    }

    public IEnumerator MyStartCoroutine()
    {
        gameStarted = true;
        yield break;
    }

    private void OnDestroy()
    {
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<SoccerSave>(SD.lessonID + SD.sceneID, Save);
        }
    }
}

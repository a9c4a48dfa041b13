/*
 * Coroutine that sets timeScale to 1 and shows the start UI with the game-over camera. It then
 * switches to the gameplay UI and camera, waiting one second first only while the saved
 * gamePlayState is false, then setting that flag true.
 */
using System.Collections;
using UnityEngine;

public class StartManagerWhack : MonoBehaviour
{
    public GameObject Vcam_GameOver, Vcam_GamePlay, StartGameUI, MainGameUI;
    public SpawnerWhack spawnerWhack;
    public IEnumerator MyStartMngr()
    {
        Time.timeScale = 1;
        MainGameUI.SetActive(false);
        StartGameUI.SetActive(true);
        Vcam_GamePlay.SetActive(false);
        Vcam_GameOver.SetActive(true);
        if (!spawnerWhack.Save.gamePlayState)
        {
            yield return new WaitForSeconds(1);
            spawnerWhack.Save.gamePlayState = true;
        }
        MainGameUI.SetActive(true);
        StartGameUI.SetActive(false);
        Vcam_GamePlay.SetActive(true);
        Vcam_GameOver.SetActive(false);
    }
}

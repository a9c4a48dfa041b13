/*
 * Coroutine that shows the logo and game-over camera with the UI hidden, then switches to the idle
 * camera with the game UI. It waits two seconds only while the saved gamePlayState is false, then
 * sets that flag true.
 */
using System.Collections;
using UnityEngine;

public class StartClawManager : MonoBehaviour
{
    public GameObject MyIdleCam, MyGameOverCam, MyGameUI, MyLogo;
    public ClawNaviGation clawNaviGation;
    public IEnumerator StartMainGame()
    {
        MyLogo.SetActive(true);
        MyGameUI.SetActive(false);
        MyIdleCam.SetActive(false);
        MyGameOverCam.SetActive(true);
        if (!clawNaviGation.Save.gamePlayState)
        {
            yield return new WaitForSeconds(2);
            clawNaviGation.Save.gamePlayState = true;
        }
        MyLogo.SetActive(false);
        MyGameUI.SetActive(true);
        MyIdleCam.SetActive(true);
        MyGameOverCam.SetActive(false);
    }

}

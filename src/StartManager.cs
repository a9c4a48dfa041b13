/*
 * Coroutine that enables the gameplay camera, duck, UI and word container, optionally after a
 * two-second wait that also sets the saved gamePlayState.
 */
using System.Collections;
using UnityEngine;

public class StartManager : MonoBehaviour
{
    public GameObject Vcam_Idle, Vcam_GamePlay,Duck3D,UI_GamePlay,StartGameScripts,WordTextContainer;
    public IEnumerator ZoomInGame(bool hasDelay)
    {
        if (hasDelay)
        {
            yield return new WaitForSeconds(2);
            DuckTheScript.MyVars.Save.gamePlayState = true;
        }
        Vcam_GamePlay.SetActive(true);
        Duck3D.SetActive(true);
        UI_GamePlay.SetActive(true);
        WordTextContainer.SetActive(true);
        // Aiming is enabled only after the end of the frame in which these objects were activated.
        yield return new WaitForEndOfFrame();
        GunScript.MyVars.CanAim = true;
    }

}

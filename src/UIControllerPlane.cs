/*
 * Shows and hides the settings and exit panels for UI buttons, restarts by reloading the active
 * scene, and quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControllerPlane : MonoBehaviour
{
    public GameObject exitPanel;
    public GameObject settingsPanel;

    public void SwitchStateSettings()
    {
        if (settingsPanel.activeSelf)
            HideSettingsPanel();
        else
            ShowSettingsPanel();
    }

    public void ShowSettingsPanel()
    {
        settingsPanel.SetActive(true);
    }

    public void HideSettingsPanel()
    {
        settingsPanel.SetActive(false);
    }

    public void ShowExitPanel()
    {
        exitPanel.SetActive(true);
    }

    public void HideExitPanel()
    {
        exitPanel.SetActive(false);
    }

    public void RestartGame()
    {
        // Reloading the scene destroys PlaneGameManager. Its OnDestroy then saves the progress
        // when saving is enabled, and the reloaded scene loads it again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}

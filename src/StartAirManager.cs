/*
 * Shows the idle scene, then swaps in the main game and its canvas and starts the air hockey
 * coroutine. The two-second idle pause runs only while the saved gamePlayState is false.
 */
using System.Collections;
using UnityEngine;

public class StartAirManager : MonoBehaviour
{
    public static StartAirManager MyVars;
    public GameObject IdleGame, MainGame, Canvas_MainGame;
    public AirHockeyManager airHockeyManager;
    void Start()
    {
        // Exposed statically as MyVars once Start runs.
        MyVars = this;
        StartCoroutine(ZoomInGame());
    }

    public IEnumerator ZoomInGame()
    {
        MainGame.SetActive(false);
        IdleGame.SetActive(true);
        Canvas_MainGame.SetActive(false);
        if (!airHockeyManager.Save.gamePlayState)
        {
            yield return new WaitForSeconds(2);
            // Setting the flag after the wait makes later calls skip the pause.
            airHockeyManager.Save.gamePlayState = true;
        }
        MainGame.SetActive(true);
        IdleGame.SetActive(false);
        Canvas_MainGame.SetActive(true);
        StartCoroutine(airHockeyManager.MyStartCoroutine());
    }

}

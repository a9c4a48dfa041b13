/*
 * Counts correct rope answers and moves the scene after each one. The spider climbs down by
 * Spidermove and the background rises by Bgmove, with the mini spider colliders off during the
 * move. After the sixth answer, Call_Last plays the landing, the walk off and the hearts, then
 * fades in the completion panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;




public class GameManager_Spider : MonoBehaviour
{
    public static GameManager_Spider MyVars;


    public float Spidermove = 8;
    public float Bgmove = 2.8f;
    public int MyIndexing;
    

    public GameObject MyScore;
    public GameObject Bg;
    public GameObject SpiderMan;
    public Vector3 SpiderPos;
    public Vector3 BgPos;


    public GameObject[] Mini_Spiders;




    public GameObject GameComplete;
    public ParticleSystem Hearts;
    public GameObject line_end;


    public void ScoreCounter()
    {
        // Shows the count before incrementing: MyIndexing 0 shows 1/6 and then becomes 1.
        MyScore.GetComponent<Text>().text = (MyIndexing + 1) + "/6";
        MyIndexing++;


    }


    public void OnCorrectAnswer()
    {



        // Colliders stay off for the 1.5 s move and Re_Enable_MS turns them back on.
        for (int i = 0; i < Mini_Spiders.Length; i++)
        {
            Mini_Spiders[i].GetComponent<CircleCollider2D>().enabled = false;
        }

        SpiderAnimPlay();

        // Update refreshes SpiderPos from the world position each frame. With Spidermove 8, a
        // spider at y 2 is sent to y -6 over 1 s.
        SpiderMan.GetComponent<Transform>().DOLocalMoveY(SpiderPos.y - Spidermove, 1f).OnComplete(SpiderAnimStop);
        SpiderPos = SpiderMan.GetComponent<Transform>().position;



        Bg.GetComponent<Transform>().DOLocalMoveY(BgPos.y + Bgmove, 1.5f);
        BgPos = Bg.GetComponent<Transform>().position;

        StartCoroutine(Re_Enable_MS());

        // ScoreCounter has already incremented MyIndexing, so this is true right after the sixth
        // correct drop.
        if (MyIndexing == 6)
        {
            line_end.SetActive(true);
            StartCoroutine(Call_Last());
        }


    }




    IEnumerator CongratulationDelay()
    {

        yield return new WaitForSeconds(2);
        GameComplete.GetComponent<CanvasGroup>().DOFade(1f, 1.5f);
        // Blocking raycasts lets the panel take clicks once it starts to show.
        GameComplete.GetComponent<CanvasGroup>().blocksRaycasts = true;

    }


    public void SpiderAnimPlay()
    {
        SpiderMan.GetComponent<Animator>().SetBool("Moving", true);


    }

    public void SpiderAnimStop()
    {
        SpiderMan.GetComponent<Animator>().SetBool("Moving", false);

    }



    public void RestartOle()
    {
        SceneManager.LoadSceneAsync(0); //! RELOAD THE SCENE
    }









    void Update()
    {

        BgPos = Bg.GetComponent<Transform>().position;
        SpiderPos = SpiderMan.GetComponent<Transform>().position;


    }

    void Awake()
    {
        MyVars = this;

        // The intro moves the spider to local y -4.15 over 1.5 s.
        SpiderMan.GetComponent<Transform>().DOLocalMoveY(-4.15f, 1.5f);
    }


    IEnumerator Re_Enable_MS()
    {


        yield return new WaitForSeconds(1.5f);


        for (int i = 0; i < Mini_Spiders.Length; i++)
        {
            Mini_Spiders[i].GetComponent<CircleCollider2D>().enabled = true;
        }


    }




    IEnumerator Call_Last()
    {





        // Waits out the 1.5 s background move before the landing.
        yield return new WaitForSeconds(1.5f);
        SpiderMan.GetComponent<Animator>().Play("land");
        SpiderMan.GetComponent<Transform>().DOLocalMoveY(-7.6f, 0.5f).SetEase(Ease.Linear);
        SpiderMan.GetComponent<LineRenderer>().enabled = false;





        yield return new WaitForSeconds(0.5f);

        SpiderMan.GetComponent<Transform>().DOLocalMoveX(3.2f, 2f);






        // The hearts appear 4 s after the last answer, and the panel starts fading in 2 s after
        // that.
        yield return new WaitForSeconds(2);
        Hearts.gameObject.SetActive(true);

        StartCoroutine(CongratulationDelay());









    }




}

/*
 * Runs a tick and cross quiz over the Question children of this object. It restores saved answers,
 * grades them on a check, resets them on restart and saves them on destroy. Answers are stored as
 * two flat bool lists with one entry per sentence, in question then sentence order, so the loading
 * loop in Start and the grading loop in OnCheckClick must walk the same order. Score, checked and
 * completed flags live on the scene's ActivityData. Check and restart also dispatch a
 * NextActivityEvent that enables or disables moving on.
 */
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;

public class MainScript : MonoBehaviour
{

    [SerializeField] private Button checkBtn;
    [SerializeField] private Button restartBtn;
    [SerializeField] private Text scoreText;

    [SerializeField] private Sprite initialDropDownSprite;

    public AudioClip checkSound;
    public AudioClip restartSound;

    /// <summary>
    /// Loaded and saved under the key SD.lessonID + SD.sceneID.
    /// </summary>
    public TickCrossSave Save = new TickCrossSave();

    public SceneData SD;
    public ActivityData activityData;

    NextActivityEvent nextActivityEvent = new NextActivityEvent();

    public List<GameObject> questionsList = new List<GameObject>();

    /// <summary>
    /// Each entry is one dropdown's isSelected; hasPlayedList holds its hasPlayed at the same
    /// index.
    /// </summary>
    public List<bool> givenAnswersList = new List<bool>();
    public List<bool> hasPlayedList = new List<bool>();

    /// <summary>
    /// False until ChangeCountAttemptValue runs; nothing in this class sets it back.
    /// </summary>
    bool countAttempt;

    void Start()
    {

        countAttempt = false;

        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;

        // Fills Save in place; empty lists afterwards mean no check was saved, and the defaults
        // stay.
        SaveLoadManager.Instance.Load(SD.lessonID + SD.sceneID, Save);

        if (Save.givenAnswers.Count != 0)
        {
            givenAnswersList = Save.givenAnswers;
        }

        if (Save.hasPlayed.Count != 0)
        {
            hasPlayedList = Save.hasPlayed;
        }


        // The score always starts at zero, since only counted checks add to it.
        activityData.score = 0;
        checkBtn.onClick.AddListener(OnCheckClick);
        restartBtn.onClick.AddListener(OnRestartClick);

        UpdateScore();

        // index runs across all questions, so the saved entry at index 4 belongs to the fifth
        // sentence counted over the whole activity.
        int index = 0;
        foreach (Transform child in transform)
        {
            questionsList.Add(child.gameObject);

            foreach (var item in child.GetComponent<Question>().sentencesList)
            {
                if (givenAnswersList.Count != 0)
                {
                    item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected = givenAnswersList[index];
                    item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed = hasPlayedList[index];

                    // Unplayed dropdowns keep their initial sprite; played ones show a tick or a
                    // cross from their saved selection.
                    if (item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed == true)
                    {
                        if (item.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected == true)
                        {
                            item.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = DropDownScript.Instance.tickImage;
                        }
                        else
                        {
                            item.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = DropDownScript.Instance.crossImage;
                        }
                    }
                    index++;
                }
            }
        }

        // A saved checked state is replayed as an uncounted check: no sound and no grading, but
        // the activity is marked checked again, the next-activity event is enabled and every open
        // menu closes.
        if (activityData.isChecked)
        {
            OnCheckClick();
        }
    }

    public void ChangeCountAttemptValue()
    {
        countAttempt = true;
    }

    void OnCheckClick()
    {

        if (countAttempt)
        {
            EventManager.Instance.Dispatch(new SoundClipEvent()
            {
                audioClip = checkSound
            });
        }

        activityData.isChecked = true;
        nextActivityEvent.isEnabled = true;
        EventManager.Instance.Dispatch(nextActivityEvent);

        if (countAttempt)
        {
            // Lists are cleared and refilled only on a counted check, so the uncounted check on
            // reopening keeps the saved answers.
            givenAnswersList.Clear();
            hasPlayedList.Clear();

            foreach (var questionGO in questionsList)
            {
                foreach (var sentenceGO in questionGO.GetComponent<Question>().sentencesList)
                {

                    // Only dropdowns that are still interactable and have been played are graded;
                    // locked and untouched ones keep their state.
                    if (sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isCorrect ==
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected &&
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().GetComponent<Button>().interactable &&
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed)
                    {
                        // A matching answer is locked, but only a ticked correct sentence adds a
                        // point; a correct cross on a wrong sentence locks without scoring.
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<Button>().interactable = false;

                        if (sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isCorrect)
                        {
                            activityData.score++;
                        }
                    }
                    else if (sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isCorrect !=
                            sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected &&
                            sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().GetComponent<Button>().interactable &&
                            sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed)
                    {
                        // A mismatched answer goes back to unplayed with the initial sprite, so it
                        // can be answered again.
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed = false;
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected = false;
                        sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = initialDropDownSprite;
                    }

                    // Recorded after grading, so cleared answers are saved as unplayed.
                    givenAnswersList.Add(sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected);
                    hasPlayedList.Add(sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed);
                }
            }
        }

        DropDownScript[] scripts = FindObjectsOfType<DropDownScript>();

        foreach (var item in scripts)
        {
            item.tick.gameObject.SetActive(false);
            item.cross.gameObject.SetActive(false);
        }

        UpdateScore();

        // Score accumulates across checks because locked dropdowns are skipped and score is not
        // reset. With totalScore 2 and one point per check, the second check completes the
        // activity and disables the check button.
        if (activityData.score == activityData.totalScore)
        {
            activityData.isCompleted = true;
            checkBtn.interactable = false;
        }
    }

    void UpdateScore()
    {
        scoreText.text = activityData.score + " / " + activityData.totalScore;
    }

    /// <summary>
    /// Returns every dropdown to unplayed and interactable, clears both answer lists and the
    /// activity flags, and hides all menus. If the scene is left before another check, empty lists
    /// are saved and nothing is restored on reopening.
    /// </summary>
    void OnRestartClick()
    {

        EventManager.Instance.Dispatch(new SoundClipEvent()
        {
            audioClip = restartSound
        });

        nextActivityEvent.isEnabled = false;
        EventManager.Instance.Dispatch(nextActivityEvent);

        checkBtn.interactable = true;
        activityData.isChecked = false;
        activityData.isCompleted = false;
        activityData.score = 0;
        UpdateScore();

        foreach (var questionGO in questionsList)
        {
            foreach (var sentenceGO in questionGO.GetComponent<Question>().sentencesList)
            {
                givenAnswersList.Clear();
                hasPlayedList.Clear();
                sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<Image>().sprite = initialDropDownSprite;
                sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().isSelected = false;
                sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<DropDownScript>().hasPlayed = false;
                sentenceGO.GetComponent<Sentence>().dropDown.GetComponent<Button>().interactable = true;
            }
        }

        DropDownScript[] scripts = FindObjectsOfType<DropDownScript>();

        foreach (var item in scripts)
        {
            item.tick.gameObject.SetActive(false);
            item.cross.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // The lists are handed over by reference, and written out only when SD.enableSave is set.
        Save.givenAnswers = givenAnswersList;
        Save.hasPlayed = hasPlayedList;

        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save(SD.lessonID + SD.sceneID, Save);
        }
    }
}

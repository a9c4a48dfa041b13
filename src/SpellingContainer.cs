/*
 * Builds and runs one spelling-traps word. It spawns a letter object per character in two rows,
 * hides the trapped letters behind sprites, and puts each trapped letter on one of three stars,
 * filling the remaining stars with extra letters from the parent SpellingTraps. Star clicks arrive
 * as StarClickEvents; a star matching the highlighted letter reveals it and moves on to the next
 * trap. After the last trap the word is marked correct in the parent's list. Playing the word's
 * sound swaps the visible row for the full-word popup for the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using lib;
using UnityEngine;
using UnityEngine.UI;

public class SpellingContainer : MonoBehaviour
{
    [SerializeField]
    GameObject characterPrefab;
    [SerializeField]
    GameObject[] stars;
    [SerializeField]
    GameObject englishWord;
    [SerializeField]
    GameObject englishWordPopup;

    [Space(30)]
    public int containerIndex;

    /// <summary>
    /// Letter objects of the main row in word order; the popup row is not kept here.
    /// </summary>
    public List<GameObject> characters = new List<GameObject>();

    public SpellingTrapsWord currentWord;
    [SerializeField]
    SpellingChar activeChar;
    [SerializeField]
    AudioClip clipStarWrong;

    SpellingTraps spellingTrapsManager;

    void Awake()
    {
        spellingTrapsManager = GetComponentInParent<SpellingTraps>();
    }

    public void GenerateWords(SpellingTrapsWord trapWord)
    {
        currentWord = trapWord;

        // Star slots still free. Each trapped letter takes one, so the three stars hold at most
        // three traps.
        List<int> starIndexes = new List<int>() { 0, 1, 2 };

        int randomIndex = -1;
        SpellingChar tmpLetr;
        SpellingStar tmpStar;

        GameObject tmpLetrGO;

        Transform popupLetters;

        for (int i = 0; i < trapWord.wordText.Length; i++) //Generate word with the correct letters
        {
            tmpLetrGO = Instantiate(characterPrefab, transform.Find("EnglishWord"));
            tmpLetr = tmpLetrGO.GetComponent<SpellingChar>();
            tmpLetr.SetCharacter(trapWord.wordText.ToCharArray()[i].ToString(), i);
            characters.Add(tmpLetrGO);

            // trapIndexes are one-based: for "cat" with trapIndexes {2}, i = 1 matches, and the
            // 'a' is hidden and set on a random free star, say star 2, leaving stars 0 and 1.
            if (trapWord.trapIndexes.Contains((i + 1))) //if it's a trapped index, instead of setting the character, show a sprite
            {
                tmpLetr.ShowSprite();

                //pick a random free star from the star0-1-2 list and set the trapped letter to come out of it
                randomIndex = Random.Range(0, starIndexes.Count);
                tmpStar = stars[starIndexes[randomIndex]].GetComponent<SpellingStar>();
                tmpStar.SetCharacter(trapWord.wordText[i].ToString());
                tmpStar.index = i;
                starIndexes.RemoveAt(randomIndex);
                
            }

            // The popup row gets every letter visible, and it stays hidden until RevealPopup.
            popupLetters = transform.Find("EnglishWordPopup");

            tmpLetr = Instantiate(characterPrefab, popupLetters).GetComponent<SpellingChar>();
            tmpLetr.SetCharacter(trapWord.wordText.ToCharArray()[i].ToString(), i);

            popupLetters.gameObject.SetActive(false);
        }
        

        // Leftover stars get decoy letters from the front of the parent's shared extraLettersList,
        // so later containers get later letters. When the list is empty the star gets an empty
        // string and only a debug message is logged.
        if (starIndexes.Count > 0)
        {
            for (int i = 0; i < starIndexes.Count; i++)
            {
                string letter = "";
                if (spellingTrapsManager.extraLettersList.Count > 0)
                {
                    letter = spellingTrapsManager.extraLettersList[0];
                    spellingTrapsManager.extraLettersList.RemoveAt(0);
                }
                else
                {
                    Debug.Log("De vrethike random letter");
                }

                tmpStar = stars[starIndexes[i]].GetComponent<SpellingStar>();
                tmpStar.SetCharacter(letter);
                Debug.Log(letter, tmpStar.gameObject);
            }
        }

        transform.Find("GreekTranslation").gameObject.GetComponent<Text>().text = currentWord.translationText;

        containerIndex = transform.GetSiblingIndex();

        // activeChar is null on a fresh or reset word, so this highlights the first trapped
        // letter.
        SelectNextChar();

        // Forces the layout groups to size the new letters now instead of at the next layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.Find("EnglishWord").GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.Find("EnglishWordPopup").GetComponent<RectTransform>());
    }

    /// <summary>
    /// Every enabled container receives each star click and compares it with its own active letter.
    /// The match is by string, so any star holding that letter counts, decoy or not.
    /// </summary>
    void CompareCharacters(StarClickEvent e)
    {

        if (e.go.GetComponent<SpellingStar>().character == activeChar.character)
        {
            // The next letter is chosen before the star animates away; on the last trap this runs
            // WordCompleted.
            SelectNextChar();
            e.go.GetComponent<SpellingStar>().OnCorrectLetter();
        }
        else
        {
            EventManager.Instance.Dispatch(new SoundClipEvent()
            {
                audioClip = clipStarWrong
            });


            iTween.ShakeRotation(e.go, Vector3.one * 8, 0.5f);
        }
    }

    /// <summary>
    /// Letters are asked in trapIndexes order. With {2, 4}, the first call highlights
    /// characters[1], and after it is answered, characters[3]. Answering that one matches the last
    /// index, which completes the word and returns before any highlight.
    /// </summary>
    public void SelectNextChar()
    {
        if (activeChar == null)
        {
            activeChar = characters[currentWord.trapIndexes[0] - 1].GetComponent<SpellingChar>();
        }
        else if (activeChar != null)
        {
            activeChar.ShowChar();
            
            for (int i = 0; i < currentWord.trapIndexes.Length; i++)
            {
                if (activeChar.index + 1 == currentWord.trapIndexes[i])
                {
                    if (i + 1 == currentWord.trapIndexes.Length)
                    {
                        WordCompleted();
                        return;
                    }
                    else
                    {
                        activeChar = characters[currentWord.trapIndexes[i + 1] - 1].GetComponent<SpellingChar>();
                        break;
                    }
                }
            }
        }
        activeChar.HighlightSprite();
    }

    void WordCompleted()
    {
        currentWord.state = ActivityObjectState.Correct;
        // Mirrors the state into the parent's word list at containerIndex and refreshes the switch
        // panel sprite.
        spellingTrapsManager.spellingTrapsWords[containerIndex].state = currentWord.state;
        spellingTrapsManager.spellingSwitchPanel.SetSprite();
        // Every star still active gets the Disabled trigger.
        for (int i = 0; i < stars.Length; i++)
        {
            if (stars[i].activeSelf)
            {
                stars[i].GetComponent<Animator>().SetTrigger("Disabled");
            }

        }
    }

    public void PlayCurrentWordSound()
    {
        // The clip is looked up through FindAndPlayClip by the word's identifier, and its length
        // sets how long the popup shows.
        spellingTrapsManager.audioSource.clip = FindAndPlayClip.FindAndPlayClipVars.PlayCurrentSound(currentWord.identifier);
        Debug.Log(currentWord.identifier);
        spellingTrapsManager.audioSource.Play();

        StartCoroutine(RevealPopup(spellingTrapsManager.audioSource.clip.length));
    }

    IEnumerator RevealPopup(float duration)
    {
        PopupActivate();
        LayoutRebuilder.ForceRebuildLayoutImmediate(englishWordPopup.GetComponent<RectTransform>());
        yield return new WaitForSeconds(duration);
        PopupDeactivate();
    }

    public void PopupActivate()
    {
        // Child 0's Image stops catching pointer raycasts while the popup shows, and catches them
        // again when it hides.
        transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
        englishWord.SetActive(false);
        englishWordPopup.SetActive(true);

    }

    public void PopupDeactivate()
    {
        transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
        englishWord.SetActive(true);
        englishWordPopup.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the current word from scratch: letters of both rows are destroyed, all stars
    /// reactivate with the Normal trigger, and activeChar is cleared so SelectNextChar starts at
    /// the first trap instead of touching a destroyed letter. Decoy letters are drawn again from
    /// the shared list.
    /// </summary>
    void ResetWord()
    {
        currentWord.state = ActivityObjectState.Normal;
        for (int i = 0; i < characters.Count; i++)
        {
            Destroy(characters[i]);
        }

        characters.Clear();

        foreach (Transform popupLetter in transform.Find("EnglishWordPopup"))
        {
            Destroy(popupLetter.gameObject);
        }

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(true);
            stars[i].GetComponent<Animator>().SetTrigger("Normal");
        }

        activeChar = null;

        GenerateWords(currentWord);
        spellingTrapsManager.spellingSwitchPanel.SetSprite();
    }

    /// <summary>
    /// Subscribed only while enabled, so disabled containers ignore star clicks.
    /// </summary>
    void OnEnable()
    {
        EventManager.Instance.AddListener<StarClickEvent>(CompareCharacters);
    }

    void OnDisable()
    {
        EventManager.Instance.RemoveListener<StarClickEvent>(CompareCharacters);
    }
}

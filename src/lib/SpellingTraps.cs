/*
 * Builds the spelling-trap activity from a vocabulary XML file. Awake splits the extra letters and
 * resolves the file path and the lesson number. Start loads the file and finds the root child
 * named L plus that number. It turns each entry there that has trap indexes into a
 * SpellingTrapsWord and instantiates one container per word, leaving only the active one visible.
 * It then hands the containers to the switch panel, whose knob clicks later write
 * activeContainerIndex back here.
 */
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace lib
{
    public class SpellingTraps : MonoBehaviour
    {

        private string wordlistXMLLoadPath;
        private int LessonNumber;
        public AudioSource audioSource { get; private set; }

        public List<GameObject> spellingObjects;
        public List<SpellingTrapsWord> spellingTrapsWords;

        [Header("Κάνε mouseover για απορίες")]
        [Tooltip("Τα έξτρα γράμματα των spelling traps που δεν υπάρχουν στην λέξη, στη σειρά, χωρισμένα με ,")]
        public string extraLetters;
        public List<string> extraLettersList;

        [Space(20)]
        public int activeCharacterIndex;
        public int activeContainerIndex;

        [Space(20)]
        [SerializeField]
        private GameObject spellingContainerPrefab;

        [SerializeField]
        private Transform spellingTrapPanel;

        public SpellingSwitchPanel spellingSwitchPanel;

        private GameObject activeCharacter;


        XmlDocument xmlDoc;
        XmlNode CurrentLesson;

        private void Awake()
        {
            if (!string.IsNullOrEmpty(extraLetters))
            {
                // Split on commas with no trimming, so "a, b" yields "a" and " b".
                extraLettersList = extraLetters.Split(',').ToList();
            }
            else
            {
                Debug.Log("Extra Letters list is empty");
            }


            audioSource = GetComponent<AudioSource>();

            // An empty path falls back to MainSettings.DEFAULT_PATH, and either way the same
            // relative file name is appended.
            wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) ? MainSettings.Instance.DEFAULT_PATH + "/Assets/ILikeJuniorBVocabulary.xml" : wordlistXMLLoadPath + "/Assets/ILikeJuniorBVocabulary.xml";

            if (LessonNumber == 0)
            {
                // The first character of lessonID is dropped and the rest parsed, so "X7" gives 7;
                // a non-numeric rest throws.
                LessonNumber = int.Parse(SaveLoadManager.Instance.lessonID.Substring(1));
            }

        }

        void Start()
        {
            xmlDoc = new XmlDocument(); //xmlDoc is the new xml document.
            // With no resolver, external references such as DTDs are not fetched while loading.
            xmlDoc.XmlResolver = null;

            xmlDoc.Load(wordlistXMLLoadPath);



            string findLesson = "L" + LessonNumber;
            spellingTrapsWords = new List<SpellingTrapsWord>();
            for (int i = 0; i < xmlDoc.DocumentElement.ChildNodes.Count; i++)
            {
                // If several children match, the last one wins; if none match, CurrentLesson stays
                // null and word generation fails.
                if (xmlDoc.DocumentElement.ChildNodes[i].Name == findLesson)
                {
                    CurrentLesson = xmlDoc.DocumentElement.ChildNodes[i];
                }
            }

            GenerateSpellingTrapsWords();
            GenerateSpellingTrapContainers();
            // Runs after the containers exist, since Init hides them all and reads the first.
            spellingSwitchPanel.Init(spellingObjects);
        }
        private void GenerateSpellingTrapsWords()
        {
            for (int i = 0; i < CurrentLesson.ChildNodes.Count; i++)
            {
                XmlNode currentNode = CurrentLesson.ChildNodes[i];
                string english = "";
                string greek = "";
                int[] indexes;
                string audio = "";

                // Every entry needs a spellingTrapIndexes node, and entries whose index text is
                // empty are skipped.
                string spellingTrapIndexString = currentNode.SelectSingleNode("spellingTrapIndexes").InnerText;
                if (!string.IsNullOrEmpty(spellingTrapIndexString))
                {
                    // Word nodes take precedence over general-word nodes, and those over phrase
                    // nodes; with none, the texts stay empty.
                    if (currentNode.SelectNodes("wordEnglish").Count > 0)
                    {
                        //english node exists
                        english = currentNode.SelectSingleNode("wordEnglish").InnerText;
                        greek = currentNode.SelectSingleNode("wordGreek").InnerText;
                        audio = currentNode.SelectSingleNode("wordAudio").InnerText;
                    }
                    else if(currentNode.SelectNodes("generalWordEnglish").Count > 0)
                    {
                        english = currentNode.SelectSingleNode("generalWordEnglish").InnerText;
                        greek = currentNode.SelectSingleNode("generalWordGreek").InnerText;
                        audio = currentNode.SelectSingleNode("generalWordAudio").InnerText;

                    }
                    else if(currentNode.SelectNodes("phraseEnglish").Count > 0)
                    {
                        english = currentNode.SelectSingleNode("phraseEnglish").InnerText;
                        greek = currentNode.SelectSingleNode("phraseGreek").InnerText;
                        audio = currentNode.SelectSingleNode("phraseAudio").InnerText;
                    } 

                    // Index text "3,5" becomes the array {3, 5}.
                    indexes = spellingTrapIndexString.Split(',').Select(int.Parse).ToArray();
                    // Drops the last four characters, so "cat.mp3" becomes "cat"; the audio text
                    // must be at least four characters long.
                    audio = audio.Substring(0, audio.Length - 4);
                    SpellingTrapsWord spellingTrapsWord = new SpellingTrapsWord(english, greek, indexes, ActivityObjectState.Normal, audio);
                    spellingTrapsWords.Add(spellingTrapsWord);
                }
            }
        }

        private void GenerateSpellingTrapContainers()
        {
            for (int i = 0; i < spellingTrapsWords.Count; i++)
            {
                GameObject container = Instantiate(spellingContainerPrefab, spellingTrapPanel);
                container.GetComponent<SpellingContainer>().GenerateWords(spellingTrapsWords[i]);
                // Set from the active container's word's first trap on every pass. An index of 3
                // gives character index 2.
                activeCharacterIndex = spellingTrapsWords[activeContainerIndex].trapIndexes[0] - 1;

                //activate the prefab in the loop that corresponds to the activeContainerIndex
                if (i != activeContainerIndex)
                {
                    // Only the container at activeContainerIndex stays visible here; the switch
                    // panel's Init later hides all and shows the first.
                    container.SetActive(false);
                }
                else
                {

                    // Takes the container's first character, not the one at activeCharacterIndex.
                    activeCharacter = container.GetComponent<SpellingContainer>().characters[0];


                }


                // Appended, so spellingObjects must start empty for its indices to match
                // spellingTrapsWords.
                spellingObjects.Add(container);
            }
        }
    }
}

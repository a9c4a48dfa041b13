/*
 * Drives a lesson menu. Four books each map keys "Revision1", "Revision2" and so on to the game
 * names offered in that revision. Awake stores the instance in MyVars and reads the command line
 * before Start builds the tables and calls SetUpLesson. SetUpLesson enables, orders and labels the
 * game buttons, then calls GamePick to mark the chosen game. StartGame loads the scene named by
 * that game. RevisionIndex, CurrentScene and CurrentLesson are static, so they outlive scene loads
 * and shape the menu when it opens again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using UnityEngine.UI;


    public class SceneManager_ : MonoBehaviour
    {
        public static SceneManager_ MyVars;

        #region
        public int CurrentBook;
        public static string CurrentLesson;
        public string CurrentGame;
        /// <summary>
        /// Revisions are numbered from 1, matching the "Revision" + number dictionary keys.
        /// </summary>
        public static int RevisionIndex = 1;
        public bool CanGo;
        public Slider loadingSlider;
        public string[] arguments;
        public Text MyCurrentLesson,MyCurrentBook;
        public Text ArgumentText;

        Dictionary<string, string[]> JuniorA = new Dictionary<string, string[]>();
        Dictionary<string, string[]> JuniorAtoB = new Dictionary<string, string[]>();
        Dictionary<string, string[]> LikeJuniorA = new Dictionary<string, string[]>();
        Dictionary<string, string[]> LikeJuniorB = new Dictionary<string, string[]>();
        /// <summary>
        /// One row per book, in Matrix order, with one entry per revision. Each entry is the number
        /// of vocabulary games that come before the grammar label.
        /// </summary>
        List<List<int>> TotalVocs = new List<List<int>>();
        string[] BookTitles = {"Super Junior A","Super Junior A to B", "I Like Junior A", "I Like Junior B"};
        public string[] MatrixNames = {"JuniorA","JuniorAtoB", "LikeJuniorA", "LikeJuniorB"};
        /// <summary>
        /// Indexed by CurrentBook. The order must match BookTitles and the TotalVocs rows.
        /// </summary>
        public Dictionary<string, string[]>[] Matrix;
        public GameObject[] MyGameButtons;
        public GameObject GrammarLabel,VocabularyLabel,LoadingPanel;
        public Button NextLessonBtn,PreviousLessonBtn;
        public GameObject[] GameInfos;
        public Button StartGameBtn;
        /// <summary>
        /// "Intro" means no game is picked. It is also the value the scrollbar and start button
        /// check for.
        /// </summary>
        public static string CurrentScene = "Intro";
    	public GameObject scrollbar;
        #endregion


        void Start()
        {
            TotalVocs.Add (new List<int> { 3,3,3,3,2,2,2,3,3,3});
            TotalVocs.Add (new List<int> { 3,3,3,3,2,2,2,3,3,3});
            TotalVocs.Add (new List<int> { 3,3,3,2,3,2,3,3,3,3});
            TotalVocs.Add (new List<int> { 4,4,4,3,3,4});

            // arguments[0] is the executable path, so the book index comes from the first real
            // argument. Only 0 to 3 index Matrix and BookTitles, so non-numeric text or another
            // number keeps the book already set.
            if (arguments.Length > 1 && int.TryParse (arguments [1], out int book) && book >= 0 && book < BookTitles.Length) {
        		CurrentBook = book;
        	}

            // Keys must run without gaps from Revision1, because Count is treated as the last
            // revision number. Each name must match a game button and a scene.
            JuniorA.Add ("Revision1", new string[]{ "Duck", "Claw", "Kitty", "AirPlane", "Soccer", "Castle"});
            JuniorA.Add ("Revision2", new string[]{ "Basket", "Whack", "Kitty", "AirPlane", "Soccer", "AirHockey"});
            JuniorA.Add ("Revision3", new string[]{ "Duck", "Castle", "Kitty", "Basket", "AirPlane", "Soccer"});
            JuniorA.Add ("Revision4", new string[]{ "Whack", "Claw", "Kitty", "Castle", "Basket", "AirPlane"});
            JuniorA.Add ("Revision5", new string[]{ "Duck", "Kitty", "Soccer", "Castle", "AirPlane"});
            JuniorA.Add ("Revision6", new string[]{ "Claw", "Kitty", "AirPlane", "Soccer", "Castle","Basket"});
            JuniorA.Add ("Revision7", new string[]{ "AirPlane", "Kitty", "AirHockey", "Soccer", "Castle","Basket"});
            JuniorA.Add ("Revision8", new string[]{ "Claw", "Whack", "Kitty", "AirHockey", "AirPlane","Soccer"});
            JuniorA.Add ("Revision9", new string[]{ "Duck", "Castle", "Kitty", "Basket", "AirHockey","AirPlane"});
            JuniorA.Add ("Revision10", new string[]{ "Whack", "Soccer", "Kitty", "Castle", "Basket","AirPlane"});
            
            JuniorAtoB.Add ("Revision1", new string[]{ "Duck", "Claw", "Kitty", "AirPlane", "Soccer", "Castle"});
            JuniorAtoB.Add ("Revision2", new string[]{ "Basket", "Whack", "Kitty", "AirPlane", "Soccer", "AirHockey"});
            JuniorAtoB.Add ("Revision3", new string[]{ "Duck", "Castle", "Kitty", "Basket", "AirPlane", "Soccer"});
            JuniorAtoB.Add ("Revision4", new string[]{ "Whack", "Claw", "Kitty", "Castle", "Basket", "AirPlane"});
            JuniorAtoB.Add ("Revision5", new string[]{ "Duck", "Kitty", "Soccer", "Castle", "AirPlane"});
            JuniorAtoB.Add ("Revision6", new string[]{ "Claw", "Kitty", "AirPlane", "Soccer", "Castle","Basket"});
            JuniorAtoB.Add ("Revision7", new string[]{ "AirPlane", "Kitty", "AirHockey", "Soccer", "Castle","Basket"});
            JuniorAtoB.Add ("Revision8", new string[]{ "Claw", "Castle", "Kitty", "AirHockey", "AirPlane","Soccer"});
            JuniorAtoB.Add ("Revision9", new string[]{ "Duck", "Castle", "Kitty", "Basket", "AirHockey","AirPlane"});
            JuniorAtoB.Add ("Revision10", new string[]{ "Whack", "Soccer", "Kitty", "Castle", "Basket","AirPlane"});

            LikeJuniorA.Add ("Revision1", new string[]{ "Claw", "Whack", "Kitty", "Castle", "AirPlane", "Basket"});
            LikeJuniorA.Add ("Revision2", new string[]{ "Duck", "Whack", "Kitty", "Soccer", "AirHockey", "Castle"});
            LikeJuniorA.Add ("Revision3", new string[]{ "Claw", "AirPlane", "Kitty", "Basket", "AirHockey","Soccer"});
            LikeJuniorA.Add ("Revision4", new string[]{ "Claw", "Kitty", "AirHockey", "Castle", "AirPlane","Basket"});
            LikeJuniorA.Add ("Revision5", new string[]{ "Whack", "Duck", "Kitty", "Soccer", "Castle", "AirPlane"});
            LikeJuniorA.Add ("Revision6", new string[]{ "Claw", "Kitty", "AirHockey", "Soccer", "Castle"});
            LikeJuniorA.Add ("Revision7", new string[]{ "AirPlane", "Basket", "Kitty", "AirHockey", "Soccer","Castle"});
            LikeJuniorA.Add ("Revision8", new string[]{ "Duck", "AirPlane", "Kitty", "Basket", "Soccer","Castle"});
            LikeJuniorA.Add ("Revision9", new string[]{ "AirPlane", "Whack", "Kitty", "AirHockey", "Basket","Soccer"});
            LikeJuniorA.Add ("Revision10", new string[]{ "Duck", "Castle", "Kitty", "AirHockey", "AirPlane","Basket"});
            
            LikeJuniorB.Add ("Revision1", new string[]{ "Duck", "Claw", "Kitty", "AirPlane", "Soccer", "Basket", "Castle"});
            LikeJuniorB.Add ("Revision2", new string[]{ "Whack", "Claw", "Kitty", "AirPlane", "Soccer", "Basket", "Castle", "Duck"});
            LikeJuniorB.Add ("Revision3", new string[]{ "Duck", "Whack", "Kitty", "AirPlane", "Basket", "AirHockey", "Soccer", "Castle"});
            LikeJuniorB.Add ("Revision4", new string[]{ "Duck", "Kitty", "Soccer", "Castle", "AirHockey", "AirPlane", "Basket"});
            LikeJuniorB.Add ("Revision5", new string[]{ "Whack", "Claw", "AirPlane", "Soccer", "Castle", "Basket"});
            LikeJuniorB.Add ("Revision6", new string[]{ "Duck", "Whack", "Kitty", "Soccer", "AirPlane", "Basket", "AirHockey", "Castle"});

            Matrix = new Dictionary<string, string[]>[]{ JuniorA,JuniorAtoB, LikeJuniorA, LikeJuniorB };
            // Logs the number of revisions in the chosen book.
            print (Matrix [CurrentBook].Count);
            MyCurrentBook.text = BookTitles[CurrentBook];
        	SetUpLesson ();
        }

        

        /// <summary>
        /// Any value other than "UP" steps back. Bounds are kept only by SetUpLesson disabling the
        /// buttons at the first and last revision.
        /// </summary>
        public void NaviGateLessonsUp (string WhereToGo)
        {
        	// Resetting to "Intro" makes SetUpLesson scroll to the top and clear the picked game.
        	CurrentScene = "Intro";
        	if (WhereToGo == "UP") {
        		RevisionIndex++;
        	} else {
        		RevisionIndex--;
        	}

        	SetUpLesson ();
        }
    	IEnumerator SetScrollbar() {
    	  // Waits for end of frame, so positions read below reflect this frame's sibling
    	  // reordering.
    	  yield return new WaitForEndOfFrame();
    	  foreach (GameObject p in MyGameButtons)
    	   {
    		   if (p.name.Contains(CurrentScene)) {
    			   // Scrolls so the picked button sits in view. For a button at y -200 with height
    			   // 100 in a parent of height 1000, the value is 1 - 300/1000 = 0.7. If several
    			   // names match, the last one wins.
    			   scrollbar.GetComponent<Scrollbar>().value = 1 - (Mathf.Abs(p.transform.localPosition.y) + p.transform.GetComponent<RectTransform>().rect.height) / p.transform.parent.transform.GetComponent<RectTransform>().rect.height ;
    		   }
    	   }
    	}
        void SetUpLesson()
        {
    		// Coming back from a game leaves CurrentScene set to that game, so the list scrolls to
    		// its button instead of the top.
    		if (CurrentScene == "Intro") {
        		scrollbar.GetComponent<Scrollbar>().value = 1;
        	} else {
    			StartCoroutine(SetScrollbar());
    	    }
            MyCurrentLesson.text = RevisionIndex.ToString ();
            // Count stands for the highest revision, so Next is disabled on the last one.
            NextLessonBtn.interactable = RevisionIndex == Matrix [CurrentBook].Count ? false : true;
            PreviousLessonBtn.interactable = RevisionIndex == 1 ? false : true;
            // Assumes MyGameButtons has at least 9 entries. Every button starts dimmed at alpha
            // 150 and disabled, and only those named in this revision are re-enabled at full
            // alpha.
            for (int a = 0; a < 9; a++) {
                MyGameButtons [a].GetComponent<Button> ().interactable = false;
                MyGameButtons [a].GetComponent<Image> ().color =new Color32(255,255,255,150);
                for (int b = 0; b < Matrix [CurrentBook]["Revision"+RevisionIndex].Length; b++) {
                    if (MyGameButtons [a].name == Matrix [CurrentBook]["Revision" + RevisionIndex] [b]) {
                        MyGameButtons [a].transform.SetSiblingIndex(b);
                        MyGameButtons [a].GetComponent<Button> ().interactable = true;
                        MyGameButtons [a].GetComponent<Image> ().color =new Color32(255,255,255,255);
                    }
                }
            }
            // Places the revision's buttons again, walking the list in order, so index c goes to
            // the c-th listed game.
            for (int c = 0; c < Matrix [CurrentBook]["Revision" + RevisionIndex].Length; c++) {
                for (int d = 0; d < 9; d++) {
                    if (MyGameButtons [d].name == Matrix [CurrentBook]["Revision" + RevisionIndex] [c]) {
                        MyGameButtons [d].transform.SetSiblingIndex(c);
                    }
                }
            }

            // Moving the label to index 0 shifts the games to indexes 1 and up.
            VocabularyLabel.transform.SetSiblingIndex (0);
            // The grammar label goes after the vocabulary games. For book 0, revision 5, TotalVocs
            // gives 2, so the label goes to index 3, behind the games at 1 and 2.
            GrammarLabel.transform.SetSiblingIndex (TotalVocs [CurrentBook] [RevisionIndex - 1] +1);

            GamePick (CurrentScene);
        }

        void Awake ()
        {
    		// Runs before Start, so the book argument is ready when Start parses it.
    		arguments = System.Environment.GetCommandLineArgs ();
            MyVars = this;
        }
        /// <summary>
        /// The button picked last time, and its sprite state from before GamePick changed it, so
        /// the next pick can restore it.
        /// </summary>
        GameObject currentSelectedGame;
        SpriteState currentSpriteState;
        public void GamePick (string MyGame)
        {
            if (currentSelectedGame != null) {
                currentSelectedGame.GetComponent<Button> ().spriteState = currentSpriteState;
                // CurrentScene still holds the previous pick here, because it is only overwritten
                // at the next step.
                if(CurrentScene != "Intro")
                    currentSelectedGame.GetComponent<Button> ().interactable = true;
            }
            CurrentScene = MyGame;
            StartGameBtn.interactable = CurrentScene == "Intro" ?  false : true;
            
            foreach (GameObject p in MyGameButtons) {
                if (p.name.Contains (CurrentScene)) {
                    SpriteState ss = new SpriteState ();
                    // Saves the original state, then shows the pressed sprite as the disabled
                    // sprite. The picked button looks pressed while it can't be clicked.
                    currentSpriteState = ss = p.GetComponent<Button> ().spriteState;
                    ss.disabledSprite = p.GetComponent<Button> ().spriteState.pressedSprite;
                    p.GetComponent<Button> ().spriteState = ss;
                    p.GetComponent<Button> ().interactable = false;
                    currentSelectedGame = p.gameObject;
                }
            }
            // Shows only the info panels whose names contain the picked game and hides the rest.
            foreach (GameObject p in GameInfos) {
                if (p.name.Contains (MyGame)) {
                    p.SetActive(true);
                } else {
                    p.SetActive(false);
                }
            }
        }

        public void StartGame ()
        {
            // Starts the coroutine by its name string, so LoadingScene must keep that name.
            StartCoroutine ("LoadingScene");
        }

        public IEnumerator LoadingScene ()
        {
            StartGameBtn.interactable = false;
            LoadingPanel.SetActive (true);
            foreach (GameObject p in GameInfos) {
                p.SetActive(false);
            }
            // Static, so the loaded game scene can read which revision was chosen.
            CurrentLesson = "Revision" + MyCurrentLesson.text;
            Application.backgroundLoadingPriority = ThreadPriority.High;
            // The scene is looked up by the picked game's name, so scene names must match the
            // button names.
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(CurrentScene);
            //Prevent the scene from loading automatically
            asyncLoad.allowSceneActivation = false;
            // Keeps the loading panel up for at least one second.
            yield return new WaitForSeconds (1.0f);

            while (!asyncLoad.isDone)
            {
                // With activation held back, progress stops at 0.9 until activation is allowed.
                // This check then lets the scene switch.
                if (asyncLoad.progress == 0.9f)
                {
                    asyncLoad.allowSceneActivation = true;
                    GC.Collect ();
                }
                yield return null;
            }
        }
        public void ExitGame ()
        {
            Application.Quit ();
        }
    }

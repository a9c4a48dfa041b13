/*
 * Runs a multiple-choice activity made of panels, each holding Answer children, and persists which
 * panels are solved. Start loads the saved state under the lesson and scene ID, restores solved
 * panels, hands the panels to the switch panel, shuffles answer positions and asks for knob
 * colors. Each answer click is routed to the owning panel's check, after which the whole save list
 * is rebuilt; restart reverts every panel and rewrites the save. OnDestroy writes the save back
 * when saving is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace lib
{
   public class MChoice : MainManager
    {
        /// <summary>
        /// Save.sentences holds one entry per panel in ActivityObjects order, and readers index it
        /// by the panel's position.
        /// </summary>
        public MChoiceSave Save = new MChoiceSave();
        public bool shuffleBool = true;

        public SceneData SD;

        public override void Start()
        {
            SD = (SceneData)FindObjectOfType(typeof(SceneData));

            activityData = SD.activityData;

            SaveLoadManager.Instance.Load<MChoiceSave>( SD.lessonID + SD.sceneID, Save);

            base.Start();

            LoadActivity();

            FindObjectOfType<SwitchPanel>().Init(ActivityObjects);

            Shuffle();

			EventManager.Instance.Dispatch(new ColorKnobEvent());
		}

        void LoadActivity()
        {
            // An empty save leaves every panel in its default state; a non-empty one must have an
            // entry for each panel, since it is indexed directly.
            if (Save.sentences.Count != 0)
            {
                ActivityObjects.ForEach(LoadSentencesSave);
            }
        }


        public virtual void LoadSentencesSave(GameObject obj)
        {
            if (Save.sentences[ActivityObjects.IndexOf(obj)].isCorrect)
            {
                obj.GetComponent<McPanel>().state = ActivityObjectState.Correct;
                // A solved panel stops taking raycasts, so its answers can no longer be clicked.
                obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            else if (!Save.sentences[ActivityObjects.IndexOf(obj)].isCorrect)
            {
                obj.GetComponent<McPanel>().state = ActivityObjectState.Normal;
            }

            // Reads the state just set, so only panels restored as Correct get their true answers
            // marked pressed and played with load effects.
            if (obj.GetComponent<McPanel>().state == ActivityObjectState.Correct)
            {
                colorCorrectAnswer(obj.transform);
            }
        }

        protected void colorCorrectAnswer(Transform mc)
        {
            foreach (Transform child in mc)
            {
                if (child.GetComponent<Answer>())
                {
                    if (child.GetComponent<Answer>().IsTrue)
                    {
                        child.GetComponent<Answer>().IsPressed = true;
                        PlayEffects(child.gameObject, onLoadEffects);
                    }
                }
            }
        }

        void CheckAnswer(AnswerClickEvent e)
        {
            // Searches from the clicked answer upward to the panel that owns it.
            McPanel parentMc = e.item.transform.GetComponentInParent<McPanel>();

            CheckIfCorrect(parentMc.gameObject);


            // Rebuilt from scratch on every click so the list order keeps matching
            // ActivityObjects.
            Save.sentences.Clear();
            ActivityObjects.ForEach(SaveSentences);
        }

        public virtual void CheckIfCorrect(GameObject mc)
        {
            foreach (Transform child in mc.transform)
            {
                // A pressed true answer solves and locks the panel and raises CorrectEvent; a
                // pressed false one only plays restart effects, leaving the panel Normal and
                // clickable.
                if (child.GetComponent<Answer>() && child.GetComponent<Answer>().IsPressed && child.GetComponent<Answer>().IsTrue)
                {
                    PlayEffects(child.gameObject, onCorrectEffects);

                    mc.GetComponent<CanvasGroup>().blocksRaycasts = false;

                    mc.GetComponent<McPanel>().state = ActivityObjectState.Correct;
				
					EventManager.Instance.Dispatch(new CorrectEvent());
					EventManager.Instance.Dispatch(new ColorKnobEvent());
				}
                else if (child.GetComponent<Answer>() && child.GetComponent<Answer>().IsPressed && !child.GetComponent<Answer>().IsTrue)
                {
                    PlayEffects(child.gameObject, onRestartEffects);
                }
            }
        }

        protected void SaveSentences(GameObject obj)
        {
            SentenceSave sentence = new SentenceSave();
            // Any state other than Correct saves as false.
            sentence.isCorrect = obj.GetComponent<McPanel>().state == ActivityObjectState.Correct;
            Save.sentences.Add(sentence);
        }


        void ClearWrong(GameObject mc)
        {
            foreach (Transform child in mc.transform)
            {
                if (child.GetComponent<Answer>() && mc.GetComponent<McPanel>().state == ActivityObjectState.Normal)
                    child.GetComponent<Answer>().ClearIt();
            }
        }

        void DisableObjects(GameObject mc)
        {
            foreach (Transform child in mc.transform)
            {
                if (child.GetComponent<Answer>() && mc.GetComponent<McPanel>().state == ActivityObjectState.Correct)
                    child.GetComponent<Answer>().enabled = false;
            }
        }

        public override void OnRestart(RestartEvent e)
        {
            // Answers are reshuffled and panels reset, then the save is rewritten so every entry
            // is false before the knobs are reset.
            Shuffle();

            //remove content from solved sentences prefabs.
            ActivityObjects.ForEach(ResetAnswers);

            Save.sentences.Clear();
            ActivityObjects.ForEach(SaveSentences);
            EventManager.Instance.Dispatch(new ResetKnobEvent());
        }

        /// <summary>
        /// resets the paneles to show object contents
        /// </summary>
        /// <param name="mc"></param>
        protected void ResetAnswers(GameObject mc)
        {
            mc.GetComponent<McPanel>().state = ActivityObjectState.Normal;
            // Re-enables the clicks that a solved panel had switched off.
            mc.GetComponent<CanvasGroup>().blocksRaycasts = true;

            foreach (Transform answer in mc.transform)
            {
                if (answer.GetComponent<Answer>())
                    PlayEffects(answer.GetComponent<Answer>().gameObject, onRestartEffects);
            }
        }

        public virtual void Shuffle()
        {
            if(shuffleBool)
            {
                foreach (GameObject activityObject in ActivityObjects)
                {
                    // Positions are shuffled among the panel's own Answer children only: for
                    // answers at A, B and C, a shuffle to C, A, B moves the first answer to C, the
                    // second to A and the third to B, while other children stay put.
                    List<Vector3> PositionList = new List<Vector3>();
                    List<Transform> ChildList = new List<Transform>();
                    foreach (Transform child in activityObject.transform)
                    {
                        if (child.GetComponent<Answer>())
                        {
                            ChildList.Add(child);
                            PositionList.Add(child.localPosition);
                        }
                    }
                    PositionList.Shuffle<Vector3>();
                    for (int i = 0; i < ChildList.Count; i++)
                        ChildList[i].localPosition = PositionList[i];
                }
            }
        }

        public override void OnEnable()
        {
			EventManager.Instance.AddListener<AnswerClickEvent>(CheckAnswer);
            EventManager.Instance.AddListener<CheckEvent>(SetCheck);
            EventManager.Instance.AddListener<RestartEvent>(SetRestart);
			EventManager.Instance.AddListener<SwitchEvent>(OnSwitch);
			EventManager.Instance.AddListener<CorrectEvent>(OnCorrect);

		}


        public override void OnDisable()
        {
			EventManager.Instance.RemoveListener<AnswerClickEvent>(CheckAnswer);
            EventManager.Instance.RemoveListener<CheckEvent>(SetCheck);
            EventManager.Instance.RemoveListener<RestartEvent>(SetRestart);
			EventManager.Instance.RemoveListener<SwitchEvent>(OnSwitch);
			EventManager.Instance.RemoveListener<CorrectEvent>(OnCorrect);
		}

		private void OnDestroy()
        {
            // SD is the scene data found in Start, and the state is written under the same lesson
            // and scene key it was loaded from.
            if (SD.enableSave)
            {
                SaveLoadManager.Instance.Save<MChoiceSave>(SD.lessonID + SD.sceneID, Save);
            }
        }
    }
}

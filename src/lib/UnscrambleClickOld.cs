/*
 * Builds and manages a set of click-to-unscramble sentences, each an object whose child 0 is the
 * answer panel, child 1 the word pool and child 2 a button. Sentences come from '#'-separated
 * strings: every part but the last becomes a tile, and the last becomes the punctuation label.
 * CheckIfCorrect compares the answer panel's tiles with the pool's joined text, and DisableObjects
 * freezes solved sentences. OnRestart moves tiles back, restyles, reshuffles and rewrites the
 * save. ActivityObjects and Save.sentences follow the order of Data.listOfSentences.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

namespace lib
{
	public class UnscrambleClickOld : UnscrambleOld
	{
		/// <summary>
		/// Collects every answer-panel child across all sentences before SetWordsBack moves any, so
		/// no panel changes while it is being enumerated.
		/// </summary>
		private List<Transform> ObjectsToReset = new List<Transform> ();

		public override void CreateSentences()
		{
			foreach (string sentence in Data.listOfSentences) 
			{
				GameObject sentenceObject = Instantiate (sentencePrefab);
				// StringSplitOptions.None keeps empty parts, so "The#cat#sleeps#." gives four
				// entries: three tiles and the punctuation ".".
				List<string> wordsList = new List<string> (sentence.Split (new string[]{ "#" }, StringSplitOptions.None));

				for (int i = 0; i < wordsList.Count; i++) 
				{
					string word = wordsList [i];
					// Goes by position, so a word equal to the punctuation text still gets its
					// tile.
					if (i != wordsList.Count - 1) 
					{
						GameObject wordObject = Instantiate (wordPrefab);
						wordObject.transform.GetChild (0).GetComponent<Text> ().text = word;

						if (!Data.dontLowercaseFirst.Contains (Data.listOfSentences.IndexOf (sentence)))
						{
							// Matches by text, so every tile equal to the first word is
							// lowercased; both "I" tiles in "I#know#I#can#." pass through
							// LowercaseFirst.
							if (word == wordsList [0]) 
							{
								wordObject.transform.GetChild (0).GetComponent<Text> ().text = ExtensionManager.LowercaseFirst (wordObject.transform.GetChild (0).GetComponent<Text> ().text);
							}	
						}

						wordObject.transform.SetParent (sentenceObject.transform.GetChild (1).transform, false);
						wordObject.GetComponent<WordClickOld> ().sentenceParent = wordObject.transform.parent.gameObject;
						// Appends the original word with no separator, so "The#cat#sleeps#."
						// yields "Thecatsleeps".
						sentenceObject.transform.GetChild (1).GetComponent<SentenceClickOld> ().stringText += word;
					} else 
					{
						sentenceObject.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = word;
					}
				}

				LayoutRebuilder.ForceRebuildLayoutImmediate (sentenceObject.transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ());

				sentenceObject.transform.SetParent (mainContainer.transform, false);
				// Each new sentence goes first on screen, reversing the display order, while
				// ActivityObjects keeps data order, which WordToReset and the save lookups index
				// by.
				sentenceObject.transform.SetAsFirstSibling ();
				ActivityObjects.Add (sentenceObject);
			}

			Canvas.ForceUpdateCanvases ();
		}

		public override void SaveSentences(GameObject obj)
		{
			SentenceSave sentenceSave = new SentenceSave ();
			// Called in ActivityObjects order after Save.sentences is cleared, so entry i belongs
			// to sentence i.
			sentenceSave.stringText = obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().stringText;
			sentenceSave.isCorrect = obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect;
			Save.sentences.Add (sentenceSave);
		}

		public override void LoadSentencesSave(GameObject obj) 
		{
			// Reads the save entry at the object's ActivityObjects index; only the flag and knob
			// are restored here.
			obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect = Save.sentences [ActivityObjects.IndexOf (obj)].isCorrect;

			if (obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect) 
			{
				obj.AddComponent<CorrectKnob> ();
			}
		}

		public override void OnRestart(RestartEvent e)
		{
			ObjectsToReset.Clear ();
			// Order matters: collect panel children, move tiles back to their pools, restyle and
			// re-enable, shuffle, then rewrite the save from the reset state.
			ActivityObjects.ForEach (WordToReset);
			ObjectsToReset.ForEach (SetWordsBack);
			ActivityObjects.ForEach (ResetSentences);
			ActivityObjects.ForEach (EnableObjects);
			Shuffle ();

			Save.sentences.Clear ();
			ActivityObjects.ForEach (SaveSentences);
			EventManager.Instance.Dispatch (new ResetKnobEvent ());
		}

		void EnableObjects(GameObject obj)
		{
			foreach (Transform child in obj.transform) 
			{
				if (child.GetComponent<WritePanel> ()) 
				{
					child.GetComponent<WritePanel> ().enabled = true;
				}

				// Runs once for each child of the sentence, but sets the same child-2 button and
				// RemoveWord each time.
				child.transform.parent.GetChild(2).GetComponent<Button> ().interactable = true;
				child.transform.parent.GetChild(2).GetComponent<RemoveWord> ().enabled = true;
			}
		}

		void SetWordsBack(Transform obj)
		{
			if (obj.GetComponent<WordClickOld> ()) 
			{
				// parent.parent is the sentence object, so a tile returns to its pool (child 1);
				// the punctuation item has no WordClickOld and stays.
				obj.SetParent (obj.parent.parent.GetChild (1), false);
			}
		}

		void WordToReset(GameObject obj)
		{
			Transform answerPanel = obj.transform.GetChild (0);
			List<string> wordsList = new List<string> (Data.listOfSentences [ActivityObjects.IndexOf (obj)].Split (new string[]{ "#" }, StringSplitOptions.None));

			// Undoes DisableObjects' capitalization: if the first panel item reads as the
			// sentence's first word, such as "The", it is lowercased again before returning to the
			// pool, unless the sentence is in dontLowercaseFirst.
			if (answerPanel.GetChild (0).GetChild (0).GetComponent<Text> ().text == wordsList [0]) 
			{
				if (!Data.dontLowercaseFirst.Contains (ActivityObjects.IndexOf (obj))) 
				{
					answerPanel.GetChild (0).GetChild (0).GetComponent<Text> ().text = ExtensionManager.LowercaseFirst (answerPanel.GetChild (0).GetChild (0).GetComponent<Text> ().text);
				}
			}

			foreach (Transform child in answerPanel) 
			{
				ObjectsToReset.Add (child);
			}

			foreach (Transform child in answerPanel) 
			{
				// The last panel child gets left padding 10, replacing the -5 that DisableObjects
				// gives it.
				if (child.GetSiblingIndex () == obj.transform.GetChild (0).childCount - 1) 
				{
					child.GetComponent<HorizontalLayoutGroup> ().padding.left = 10;
				}

				LayoutRebuilder.ForceRebuildLayoutImmediate (obj.transform.GetChild (0).GetComponent<RectTransform> ());
			}
		}

		public override void ResetSentences(GameObject obj)
		{
			obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect = false;

			foreach (Transform child in obj.transform.GetChild (1)) 
			{
				// Applies the same styling as setWords in SentenceClickOld, but with wordSpaceH
				// padding instead of 20.
				child.GetComponent<HorizontalLayoutGroup> ().padding.right = wordSpaceH;
				child.GetComponent<HorizontalLayoutGroup> ().padding.left = wordSpaceH;
				child.transform.GetChild (0).GetComponent<Text> ().color = new Color32 (100, 100, 100, 255);
				child.GetComponent<Image> ().color = child.GetComponent<WordClickOld>().wordColor;
				child.GetComponent<WordClickOld>().enabled = true;
			}

			LayoutRebuilder.ForceRebuildLayoutImmediate (obj.transform.GetChild (1).GetComponent<RectTransform> ());
		}

		public override void CheckIfCorrect(GameObject obj)
		{
			string stringComp = "";

			foreach (Transform child in obj.transform) 
			{
				if (child.GetComponent<WritePanel> ()) 
				{
					foreach (Transform content in child) 
					{
						if (content.GetComponent<WordClickOld> ()) 
						{
							// Joins tile texts in sibling order with no separator, to match
							// stringText as built in CreateSentences.
							stringComp += content.GetChild (0).GetComponent<Text> ().text;
						}
					}

					// The second test capitalizes the join, since the first tile may be
					// lowercased: "the","cat","sleeps" gives "thecatsleeps", which passes as
					// "Thecatsleeps".
					if (obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().stringText == stringComp || obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().stringText == ExtensionManager.UppercaseFirst(stringComp)) 
					{
						obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect = true;
						obj.AddComponent<CorrectKnob> ();
						activityData.score++;
					}
				}
			}
		}

		public override void DisableObjects(GameObject obj)
		{
			if (obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect) 
			{
				// Copied first because reparenting while enumerating the pool would change it.
				List<Transform> tempList = new List<Transform> ();

				foreach (Transform child in obj.transform.GetChild(1)) 
				{
					tempList.Add (child);
				}

				foreach (Transform child in tempList) 
				{
					child.SetParent (obj.transform.GetChild (0), false);
					// Places each tile just before the last existing child: a panel [punct] plus a
					// tile becomes [tile, punct], and the next tile gives [tile, tile2, punct].
					child.SetSiblingIndex (obj.transform.GetChild (0).childCount - 2);

					child.GetComponent<HorizontalLayoutGroup> ().padding.right = 7;
					child.GetComponent<HorizontalLayoutGroup> ().padding.left = 7;
					child.transform.GetChild (0).GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
					child.GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);
					child.GetComponent<WordClickOld> ().enabled = false;
				}

				obj.transform.GetChild (0).GetComponent<WritePanel> ().enabled = false;
				obj.transform.GetChild(2).GetComponent<Button> ().interactable = false;
				obj.transform.GetChild(2).GetComponent<RemoveWord> ().enabled = false;

				foreach (Transform child in obj.transform.GetChild(0)) 
				{
					if (child.GetSiblingIndex () == obj.transform.GetChild (0).childCount - 1)
					{
						child.GetComponent<HorizontalLayoutGroup> ().padding.left = -5;
					}
				}

				// Capitalizes the first panel item, the counterpart of the lowercasing in
				// CreateSentences and WordToReset.
				obj.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = ExtensionManager.UppercaseFirst(obj.transform.GetChild (0).GetChild(0).GetChild(0).GetComponent<Text> ().text);
			}

			LayoutRebuilder.ForceRebuildLayoutImmediate (obj.transform.GetChild (0).GetComponent<RectTransform> ());
			Canvas.ForceUpdateCanvases ();
		}

		public override void Shuffle()
		{
			foreach (GameObject obj in ActivityObjects) 
			{
				if (!obj.transform.GetChild (1).GetComponent<SentenceClickOld> ().isCorrect) 
				{
					swapWords (obj);
				}
			}
		}

		void swapWords(GameObject sentence)
		{
			// Random sibling moves; repeats until the order differs from the answer, unless the
			// pool has only one possible order (a single word, or identical words).
			foreach (Transform word in sentence.transform.GetChild(1)) 
			{
				word.SetSiblingIndex (UnityEngine.Random.Range(0, sentence.transform.GetChild(1).transform.childCount));
			}

			string shuffledString = string.Empty;
			foreach(Transform t in sentence.transform.GetChild(1))
			{
				shuffledString += t.GetChild (0).GetComponent<Text> ().text;
			}

			// UppercaseFirst is applied because the first-word tile may be lowercased while
			// stringText keeps the capital.
			if (sentence.transform.GetChild (1).GetComponent<SentenceClickOld> ().stringText == ExtensionManager.UppercaseFirst (shuffledString) && sentence.transform.GetChild (1).Cast<Transform> ().Select (t => t.GetChild (0).GetComponent<Text> ().text).Distinct ().Count () > 1) 
			{
				swapWords (sentence);
			}
		}
	}
}

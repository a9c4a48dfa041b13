/*
 * Runs one click-to-order sentence exercise. CreateSentenceWords builds the answer line and its
 * punctuation. CreateClickWords builds the clickable tiles in answer order, and ShuffleClickWords
 * scatters them over precomputed positions. While the component is enabled, each WordClickEvent is
 * checked against the next expected tile. A match reveals the sentence word at the same index, and
 * the last match swaps the punctuation and dispatches the completion events. ResetSentence and
 * SolveSentence rewind or finish that same state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using TMPro;

namespace lib
{
	public class SentenceClick: MonoBehaviour
	{
		public bool isCorrect;
		/// <summary>
		/// Becomes Correct when the last tile is matched and Normal again in ResetSentence;
		/// SolveSentence leaves it as is.
		/// </summary>
		public ActivityObjectState state;

		[SerializeField] private GameObject clickWordPrefab;
		[SerializeField] private GameObject sentenceWordPrefab;
		[SerializeField] private Transform textsContainer;
		[SerializeField] private Color itemColor;

		[Space(20)]
		[SerializeField] private Transform solvedPunct;
		/// <summary>
		/// Two labels share the punctuation text: the unsolved one shows until the sentence is
		/// complete, then the solved one, placed after the answer words, replaces it.
		/// </summary>
		[SerializeField] private Transform unsolvedPunct;
		[SerializeField] private float unsolvedPos;

		[Space(20)]
		public List<GameObject> clickWordsList;
		public List<GameObject> sentenceWordsList;

		/// <summary>
		/// Index of the next expected tile in clickWordsList, and of the sentence word revealed
		/// when it is matched.
		/// </summary>
		private int currentIndex;

		public void CreateSentenceWords(List<string> wordList)
		{
			// Generate gets the word count without the punctuation entry; ShuffleClickWords later
			// draws one clickWordPositions entry per tile, so there must be at least as many
			// entries as tiles.
			GetComponent<ClickWordPositions>().Generate(wordList.Count - 1, 270, 80);
			for (int i = 0; i < wordList.Count; i++)
			{
				if (i < wordList.Count - 1)
				{
					GameObject sentenceWord = Instantiate(sentenceWordPrefab, textsContainer);
					sentenceWord.GetComponentInChildren<TextMeshProUGUI>().text = wordList[i];
					sentenceWordsList.Add(sentenceWord);
				}
				else if (i == wordList.Count - 1)
				{
					unsolvedPunct.GetComponent<TextMeshProUGUI>().text = wordList[i];
					unsolvedPunct.transform.SetAsLastSibling();
					Vector3 pos = unsolvedPunct.localPosition;
					pos.x = unsolvedPos;
					unsolvedPunct.localPosition = pos;
					RevealText(unsolvedPunct.gameObject);

					solvedPunct.GetComponent<TextMeshProUGUI>().text = wordList[i];
					solvedPunct.transform.SetAsLastSibling();

					// solvedPunct is the final entry, so this list is one longer than the tile
					// list and ResetSentence hides the punctuation along with the words.
					sentenceWordsList.Add(solvedPunct.gameObject);
				}
			}
		}

		public void CreateClickWords(List<string> wordList, bool lowercaseFirst)
		{
			Transform parent = transform.GetChild(0);

			// Stops before the punctuation entry, so tile i matches sentence word i and the list
			// order is the answer order CompareWords walks.
			for (int i = 0; i < wordList.Count - 1; i++)
			{
				// Get separate word from the list
				string word = wordList[i];
				if (wordList.IndexOf(word) != wordList.Count - 1)
				{
					GameObject clickWord = Instantiate(clickWordPrefab, parent);

					if (i == 0 & lowercaseFirst)
					{
						clickWord.GetComponentInChildren<TextMeshProUGUI>().text = ExtensionManager.LowercaseFirst(word);
					}
					else
					{
						clickWord.GetComponentInChildren<TextMeshProUGUI>().text = word;
					}

					clickWordsList.Add(clickWord);
				}
			}
			// Refreshing layoutgroups
			Canvas.ForceUpdateCanvases();
		}

		public void ShuffleClickWords()
		{
			List<Vector3> tempPositions = new List<Vector3>();
			for (int i = 0; i < GetComponent<ClickWordPositions>().clickWordPositions.Count; i++)
			{
				tempPositions.Add(GetComponent<ClickWordPositions>().clickWordPositions[i]);
			}

			// Each drawn position is removed from the copy, so no two tiles share one: with three
			// tiles the draws come from 3, then 2, then 1 entries.
			for (int i = 0; i < clickWordsList.Count; i++)
			{
				int randomIndex = UnityEngine.Random.Range(0, tempPositions.Count);
				clickWordsList[i].transform.localPosition = tempPositions[randomIndex];
				clickWordsList[i].GetComponent<ClickWord>().initPos = tempPositions[randomIndex];
				tempPositions.RemoveAt(randomIndex);
			}
		}

		public void PlayTweens()
		{
			for (int i = 0; i < clickWordsList.Count; i++)
			{
				if (!clickWordsList[i].GetComponent<ClickWord>().used)
				{
					clickWordsList[i].GetComponent<ClickWord>().RevealTween();
				}
			}
		}

		/// <summary>
		/// The clicked word must read the same as the word at currentIndex in clickWordsList, so the
		/// list order is the answer order and repeated words may be clicked in either order.
		/// </summary>
		private void CompareWords(WordClickEvent e)
		{
			// Example: tiles ["the","cat","sleeps"] with currentIndex 0; clicking "cat" shakes it,
			// clicking "the" reveals sentence word 0 and moves to index 1, and the third match
			// makes currentIndex 3, equal to the tile count.
			if (clickWordsList.Contains(e.item) && e.item.GetComponentInChildren<TextMeshProUGUI>().text == clickWordsList[currentIndex].GetComponentInChildren<TextMeshProUGUI>().text)
			{
				// The word is correct
				e.item.GetComponent<CanvasGroup>().blocksRaycasts = false;
				e.item.GetComponent<ClickWord>().HideTween();
				// With raycasts already off, this flag keeps PlayTweens from showing the matched
				// tile again.
				e.item.GetComponent<ClickWord>().used = true;
				RevealText(sentenceWordsList[currentIndex]);
				currentIndex++;

				// Check if all words are correct
				if (currentIndex == clickWordsList.Count)
				{
					state = ActivityObjectState.Correct;
					// AnswerClickEvent goes out before the punctuation swap, CorrectEvent after
					// it.
					EventManager.Instance.Dispatch(new AnswerClickEvent());

					// Sentence completed, swap punctuation!
					RevealText(solvedPunct.gameObject);
					HideText(unsolvedPunct.gameObject);

					EventManager.Instance.Dispatch(new CorrectEvent());
				}
			}
			else
			{
				e.item.GetComponent<ClickWord>().ShakeTween();
			}
		}

		private void RevealText(GameObject textItem)
		{
			// Only alpha changes visibility, so the item keeps its layout slot; any other color it
			// had is replaced by itemColor.
			textItem.GetComponent<TextMeshProUGUI>().color = new Color(itemColor.r, itemColor.g, itemColor.b, 1);
		}

		private void HideText(GameObject textItem)
		{
			textItem.GetComponent<TextMeshProUGUI>().color = new Color(itemColor.r, itemColor.g, itemColor.b, 0);
		}

		public void ResetSentence()
		{
			for (int i = 0; i < clickWordsList.Count; i++)
			{
				clickWordsList[i].GetComponent<CanvasGroup>().blocksRaycasts = true;
				clickWordsList[i].GetComponent<ClickWord>().used = false;
			}

			for (int i = 0; i < sentenceWordsList.Count; i++)
			{
				HideText(sentenceWordsList[i]);
			}

			RevealText(unsolvedPunct.gameObject);
			state = ActivityObjectState.Normal;
			currentIndex = 0;

			// Tiles are not shown again here; a later PlayTweens reveals all of them, since none
			// is marked used.
			ShuffleClickWords();
		}

		public void SolveSentence()
		{
			// Reveals sentence word i for each tile i; the punctuation entry after them is swapped
			// below, and state, currentIndex and events are left untouched.
			for (int i = 0; i < clickWordsList.Count; i++)
			{
				clickWordsList[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
				clickWordsList[i].GetComponent<ClickWord>().used = true;
				RevealText(sentenceWordsList[i]);
			}

			RevealText(solvedPunct.gameObject);
			HideText(unsolvedPunct.gameObject);
		}

		void OnEnable()
		{
			EventManager.Instance.AddListener<WordClickEvent>(CompareWords);
		}

		void OnDisable()
		{
			EventManager.Instance.RemoveListener<WordClickEvent>(CompareWords);
		}
	}
}

/*
 * Acts as the word pool for one sentence. Each RemoveWordEvent whose target is a word tile moves
 * that tile back under this object and restores its pool styling and click handling.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace lib
{
	public class SentenceClickOld : SentenceOld
	{
		void removeWord(RemoveWordEvent e)
		{
			if(e.target.GetComponent<WordClickOld>())
			{
				e.target.transform.SetParent (this.transform);
				setWords (e.target);
			}
		}

		void setWords(GameObject wordClick) 
		{
			wordClick.GetComponent<HorizontalLayoutGroup> ().padding.right = 20;
			wordClick.GetComponent<HorizontalLayoutGroup> ().padding.left = 20;
			wordClick.transform.GetChild (0).GetComponent<Text>().color = new Color32 (100, 100, 100, 255);
			wordClick.GetComponent<Image> ().color = wordClick.GetComponent<WordClickOld> ().wordColor;
			wordClick.GetComponent<WordClickOld> ().enabled = true;

			// The scale-in runs only if no iTween is already on the tile, so repeated removals do
			// not stack animations.
			if (iTween.Count (wordClick) == 0) 
			{
				iTween.ScaleFrom (wordClick, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", .5f));
			}
		}

		void OnEnable()
		{
			EventManager.Instance.AddListener<RemoveWordEvent> (removeWord);
		}

		void OnDisable()
		{
			EventManager.Instance.RemoveListener<RemoveWordEvent> (removeWord);
		}
	}
}

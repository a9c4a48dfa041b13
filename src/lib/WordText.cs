/*
 * Word-list entry whose guess is built from the letter objects in currentWord. On a click it plays
 * a sound and announces itself through a SelectedWordEvent, which the activity manager uses to
 * redirect drags to it.
 */
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace lib
{
	public class WordText : MonoBehaviour,IPointerClickHandler
	{
		public List<GameObject> currentWord;
		public string wordString {
			get 
			{
				// Joins each letter's child text in list order; an empty list yields an empty
				// string.
				string word = "";
				foreach (var item in currentWord)
				{
					word +=item.transform.GetComponentInChildren<TextMeshProUGUI>().text;
				}
				return word;
			}
		}
		public string correct;
		public bool selected { get; set; }
		public AudioClip clickSound;

        /// <summary>
        /// One event instance is reused for every click, with only its target changing.
        /// </summary>
        SelectedWordEvent selectedWordEvent = new SelectedWordEvent();

		void Awake(){
			currentWord = new List<GameObject>();
			// Only the entry that is the first sibling starts selected.
			if(transform.GetSiblingIndex() != 0)
			{
				selected = false;
			}else{
				selected = true;
			}

		}
		public void OnPointerClick(PointerEventData eventData)//MEthod to select words
		{
				EventManager.Instance.Dispatch(new SoundClipEvent{audioClip = clickSound});
				// The target is the object that received the press, which is the object this
				// handler is on.
				selectedWordEvent.target = eventData.pointerPress;
				EventManager.Instance.Dispatch(selectedWordEvent);
		}
	}
}

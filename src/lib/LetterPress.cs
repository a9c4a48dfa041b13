/*
 * A letter tile: entering it with the pointer dispatches a SelectionEvent naming the entered
 * object, and three methods switch its image sprite and text material between the normal, selected
 * and correct pairs. gridPos is set from outside, as LetterGrid does on Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace lib
{
	public class LetterPress : MonoBehaviour, IPointerEnterHandler
	{
		/// <summary>
		/// One event instance is reused for every dispatch, so target is overwritten on each entry
		/// and listeners should read it during the dispatch.
		/// </summary>
		private SelectionEvent selectionEvent = new SelectionEvent();

		[SerializeField]
		private Image letterImage;
		[SerializeField]
		private TextMeshProUGUI letterText;

		public bool colored;

		public Vector2 gridPos { get; set; }

		[Header("Sprites")]
		public Sprite normalSprite;
		public Sprite selectedSprite;
		public Sprite correctSprite;

		public Sprite selected;
		public Sprite normal;

		[Header("Text Materials")]
		public Material normalTextMaterial;
		public Material selectedTextMaterial;
		public Material correctTextMaterial;

		void Awake()
		{
			colored = false;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			selectionEvent.target = eventData.pointerEnter.gameObject;
			EventManager.Instance.Dispatch(selectionEvent);
		}

		public void NormalColours()
		{
			letterImage.sprite = normalSprite;
			letterText.fontMaterial = normalTextMaterial;

		}

		public void SelectedColours()
		{
			letterImage.sprite = selectedSprite;
			letterText.fontMaterial = selectedTextMaterial;
		}

		public void CorrectColours()
		{
			letterImage.sprite = correctSprite;
			letterText.fontMaterial = correctTextMaterial;
		}
	}

	public class SelectionEvent : CustomEvent
	{
		public GameObject target { get; set; }
	}
}

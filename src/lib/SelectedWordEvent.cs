using UnityEngine;

namespace lib
{
	/// <summary>
	/// Event carrying the word entry the player clicked.
	/// </summary>
	public class SelectedWordEvent:CustomEvent
	{
		public GameObject target{ get; set; }

	}
}

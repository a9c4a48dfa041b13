/*
 * Holds a sentence's joined answer text and whether it was solved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
	public class SentenceOld : MonoBehaviour 
	{	
		public string stringText;
		public bool isCorrect;
	}
}

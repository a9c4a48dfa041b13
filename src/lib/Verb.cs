/*
 * Holds one verb row's four Text fields, which IrregularVerbsManager.Start fills in.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
    public class Verb : MonoBehaviour
    {
        public Text greekText;
        public Text infinitive;
        public Text past;
        public Text pastParticiple;
    }
}

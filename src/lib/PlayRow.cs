/*
 * On click, collects every child of this object's parent that has a Type component, in hierarchy
 * order. It hands them to the IrregularVerbsManager, found by object name, to play in sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    public class PlayRow : MonoBehaviour, IPointerClickHandler 
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            List<GameObject> soundObjects = new List<GameObject>();
            foreach (Transform child in transform.parent)
            {
                if (child.GetComponent<Type>())
                {
                    soundObjects.Add(child.gameObject);
                }
            }

            GameObject.Find("IrregularVerbsManager").GetComponent<IrregularVerbsManager>().PlaySoundVerb(soundObjects);
        }
    }
}

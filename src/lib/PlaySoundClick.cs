/*
 * On click, plays only the parent object's word through the IrregularVerbsManager found by name,
 * as a one-item sequence; the parent needs a Type component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
    public class PlaySoundClick : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            List<GameObject> soundObjects = new List<GameObject>();
            soundObjects.Add(transform.parent.gameObject);
            GameObject.Find("IrregularVerbsManager").GetComponent<IrregularVerbsManager>().PlaySoundVerb(soundObjects);
        }

        public Text soundName;
    }
}

/*
 * Word cell component: its Text and a highlight tinted during playback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
    public class Type : MonoBehaviour
    {
        public Text text;
        public GameObject highlight;
    }
}

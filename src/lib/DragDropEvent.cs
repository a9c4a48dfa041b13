/*
 * Event payload that carries one dragged GameObject in dragItem.
 */
using UnityEngine;

namespace lib
{
    public class DragDropEvent : CustomEvent
    {
        public GameObject dragItem { get; set; }
    }
}

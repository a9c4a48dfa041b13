/*
 * Event that carries a pair object in target; Match dispatches it when a pair's scale-in tween
 * ends.
 */
using UnityEngine;

namespace lib
{
    public class AddToEvent : CustomEvent
    {
        public GameObject target { get; set; }
    }
}

/*
 * Pair dispatches this with itself as target when cancelled, and Match then drops that pair.
 */
using UnityEngine;

namespace lib
{
    public class DestroyPairEvent : CustomEvent
    {
        public GameObject target { get; set; }
    }
}

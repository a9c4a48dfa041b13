/*
 * Carries the clicked single tile to Match.MakePair, which builds pairs from it.
 */
using UnityEngine;

namespace lib
{
    public class MakePairEvent : CustomEvent
    {
        public GameObject target { get; set; }
    }
}

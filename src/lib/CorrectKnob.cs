using UnityEngine;

namespace lib
{
    /// <summary>
    /// Marks an activity object answered correctly; the switch panel colours its knob and removes
    /// the marker.
    /// </summary>
    public class CorrectKnob : MonoBehaviour
    {
    }
}

using UnityEngine;

namespace lib
{
    /// <summary>
    /// One answerable panel; the switch panel colours its knob from the state.
    /// </summary>
    public class ActivityObject : MonoBehaviour
    {
        public ActivityObjectState state;
    }
}

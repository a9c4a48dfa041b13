using UnityEngine;

namespace lib
{
    /// <summary>
    /// One effect an activity plays on an object (on correct, on restart or wrong, on load).
    /// </summary>
    public abstract class ActivityEffect : MonoBehaviour
    {
        public abstract void PlayEffect(GameObject target);
    }
}

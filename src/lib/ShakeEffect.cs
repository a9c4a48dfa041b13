using UnityEngine;

namespace lib
{
    /// <summary>
    /// Shakes the target, as a wrong card or star shakes: an effect for an activity's restart (wrong
    /// answer) list.
    /// </summary>
    public class ShakeEffect : ActivityEffect
    {
        public Vector3 amount = new Vector3(10, 0, 0);
        public float time = 0.5f;

        public override void PlayEffect(GameObject target)
        {
            iTween.ShakePosition(target, iTween.Hash("amount", amount, "time", time, "islocal", true));
        }
    }
}

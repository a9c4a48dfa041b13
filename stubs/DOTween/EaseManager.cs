// Small working replacement of DOTween: the ease curves the scripts use (Linear and the default OutQuad).

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>Eased share (0 to 1) of the tween's change at the given time.</summary>
        public static float Evaluate(Tween t, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0 || time >= duration) return 1;
            float x = time / duration;
            return t.easeType == Ease.Linear ? x : -x * (x - 2); // else OutQuad, DOTween's default
        }
    }
}

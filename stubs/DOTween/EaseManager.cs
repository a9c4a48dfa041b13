// Small working replacement of DOTween: the ease curves (standard Penner equations over elapsed time and duration).
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float PiOver2 = (float)(Math.PI / 2), TwoPi = (float)(Math.PI * 2);

        /// <summary>Eased share (0 to 1, overshooting for Back and Elastic) of the tween's change at the given time.</summary>
        public static float Evaluate(Tween t, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0 || time >= duration) return 1;
            float x = time / duration, s = overshootOrAmplitude;
            switch (t.easeType)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1 - (float)Math.Cos(x * PiOver2);
                case Ease.OutSine: return (float)Math.Sin(x * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * x) - 1);
                case Ease.InQuad: return x * x;
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : -1 + (4 - 2 * x) * x;
                case Ease.InCubic: return x * x * x;
                case Ease.OutCubic: x -= 1; return x * x * x + 1;
                case Ease.InOutCubic: return x < 0.5f ? 4 * x * x * x : 1 + 4 * (x - 1) * (x - 1) * (x - 1);
                case Ease.InQuart: return x * x * x * x;
                case Ease.OutQuart: x -= 1; return 1 - x * x * x * x;
                case Ease.InOutQuart: return x < 0.5f ? 8 * x * x * x * x : 1 - 8 * (x - 1) * (x - 1) * (x - 1) * (x - 1);
                case Ease.InQuint: return x * x * x * x * x;
                case Ease.OutQuint: x -= 1; return x * x * x * x * x + 1;
                case Ease.InOutQuint: return x < 0.5f ? 16 * x * x * x * x * x : 1 + 16 * (x - 1) * (x - 1) * (x - 1) * (x - 1) * (x - 1);
                case Ease.InExpo: return x == 0 ? 0 : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    return x == 0 ? 0 : x < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * x - 10) : 1 - 0.5f * (float)Math.Pow(2, -20 * x + 10);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - x * x);
                case Ease.OutCirc: x -= 1; return (float)Math.Sqrt(1 - x * x);
                case Ease.InOutCirc:
                    return x < 0.5f ? 0.5f * (1 - (float)Math.Sqrt(1 - 4 * x * x)) : 0.5f * ((float)Math.Sqrt(1 - (2 * x - 2) * (2 * x - 2)) + 1);
                case Ease.InBack: return x * x * ((s + 1) * x - s);
                case Ease.OutBack: x -= 1; return x * x * ((s + 1) * x + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    x *= 2;
                    if (x < 1) return 0.5f * (x * x * ((s + 1) * x - s));
                    x -= 2;
                    return 0.5f * (x * x * ((s + 1) * x + s) + 2);
                case Ease.InElastic: return 1 - Elastic(1 - x, s, period == 0 ? 0.3f : period / duration);
                case Ease.OutElastic: return Elastic(x, s, period == 0 ? 0.3f : period / duration);
                case Ease.InOutElastic:
                    float p = period == 0 ? 0.45f : period / duration;
                    return x < 0.5f ? 0.5f * (1 - Elastic(1 - 2 * x, s, p)) : 0.5f * (1 + Elastic(2 * x - 1, s, p));
                case Ease.InBounce: return 1 - Bounce(1 - x);
                case Ease.OutBounce: return Bounce(x);
                case Ease.InOutBounce: return x < 0.5f ? 0.5f * (1 - Bounce(1 - 2 * x)) : 0.5f * Bounce(2 * x - 1) + 0.5f;
                default: return -x * (x - 2); // OutQuad, DOTween's default
            }
        }

        static float Elastic(float x, float amplitude, float period)
        {
            if (x <= 0) return 0;
            if (x >= 1) return 1;
            float s;
            if (amplitude < 1) { amplitude = 1; s = period / 4; }
            else s = period / TwoPi * (float)Math.Asin(1 / amplitude);
            return amplitude * (float)Math.Pow(2, -10 * x) * (float)Math.Sin((x - s) * TwoPi / period) + 1;
        }

        static float Bounce(float x)
        {
            if (x < 1 / 2.75f) return 7.5625f * x * x;
            if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
            if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
            x -= 2.625f / 2.75f;
            return 7.5625f * x * x + 0.984375f;
        }
    }
}

// Plain stand-in of Unity's VideoPlayer: decodes and shows nothing; it never plays, so its time stays at 0.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        /// <summary>Seconds.</summary>
        public double time { get { return 0; } }
    }
}

// Plain stand-ins of Unity's asset types Texture, Texture2D, Sprite, Material, AudioClip and AnimationCurve: data only,
// nothing is drawn or played. The public constructors are for the host (tests build assets with them).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    // A sound asset: only its name and length (lengthSamples / frequency seconds) matter here.
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    [Serializable]
    public class AnimationCurve
    {
    }
}

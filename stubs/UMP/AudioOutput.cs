// Plain stand-in of UMP's audio output component (base of the project's UMPAudioOutput) and its channel enum; it plays nothing.
using UnityEngine;

namespace UMP
{
    public enum AudioChannels { }

    public class AudioOutput : MonoBehaviour
    {
    }
}

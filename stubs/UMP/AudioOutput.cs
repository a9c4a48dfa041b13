// Plain stand-in of UMP's audio output component (base of the project's UMPAudioOutput) and its channel enum; it plays nothing.
using UnityEngine;

namespace UMP
{
    public enum AudioChannels { Both = 0, Left = 1, Right = 2 }

    public class AudioOutput : MonoBehaviour
    {
    }
}

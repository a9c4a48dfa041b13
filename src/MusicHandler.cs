using UnityEngine;

/// <summary>
/// The game-music control of a scene; its pending coroutines are cancelled when the music toggle
/// changes.
/// </summary>
public class MusicHandler : MonoBehaviour
{
    public void stopAllCoroutines()
    {
        StopAllCoroutines();
    }
}

using UnityEngine;

/// <summary>
/// The sound-effects control of a scene; its pending coroutines are cancelled when the music toggle
/// changes.
/// </summary>
public class SFXHandler : MonoBehaviour
{
    public void stopAllCoroutines()
    {
        StopAllCoroutines();
    }
}

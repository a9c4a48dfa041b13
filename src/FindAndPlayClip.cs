/*
 * Publishes itself as a static instance and, on Awake, loads a container object from an asset
 * bundle through AssetBundleLoader. The container's children hold AudioSources, and their clips
 * are looked up by child name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using lib;

public class FindAndPlayClip : MonoBehaviour
{
    public GameObject audioClipsContainer;

    public static FindAndPlayClip FindAndPlayClipVars;
    PopupWindow infoPopup;
    AssetBundleCreateRequest bundleRequest;

    private void Awake()
    {
        FindAndPlayClipVars = this;
        StartCoroutine(loadAudioClips());
    }

    IEnumerator loadAudioClips()
    {
        yield return AssetBundleLoader.Instance.loadAssetAsync("AudioClipsContainer", "Assets/assets");
        // The loader's loadedAsset is read right after the load yields, which takes it to be the
        // asset from this request.
        audioClipsContainer = AssetBundleLoader.Instance.loadedAsset;
    }

    /// <summary>
    /// Searches direct children in order and returns the clip of the first child whose name matches
    /// exactly. Returns null when none matches.
    /// </summary>
    public AudioClip PlayCurrentSound(string soundName)
    {
        foreach (Transform audioClip in audioClipsContainer.transform)
        {
            if (audioClip.name == soundName)
            {
                return audioClip.GetComponent<AudioSource>().clip;
            }
        }
        return null;
    }
}

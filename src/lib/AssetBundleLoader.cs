using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace lib
{
    /// <summary>
    /// Lazily created loader of assets and scenes from asset bundles. A bundle is loaded once and
    /// kept.
    /// </summary>
    public class AssetBundleLoader
    {
        private static AssetBundleLoader instance;

        public static AssetBundleLoader Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssetBundleLoader();
                }
                return instance;
            }
        }

        /// <summary>
        /// The bundle holding the current lesson's scenes; the lesson menu sets it.
        /// </summary>
        public string LessonBundlePath;

        /// <summary>
        /// The asset of the last finished loadAssetAsync.
        /// </summary>
        public GameObject loadedAsset;

        Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// A coroutine yields on it; loadedAsset holds the asset when it ends.
        /// </summary>
        public IEnumerator loadAssetAsync(string assetName, string bundlePath)
        {
            // A bundle unloaded since (or not found before) is loaded again.
            if (!bundles.ContainsKey(bundlePath) || bundles[bundlePath] == null)
            {
                bundles[bundlePath] = AssetBundle.LoadFromFile(bundlePath);
            }
            yield return null;
            loadedAsset = bundles[bundlePath].LoadAsset<GameObject>(assetName);
        }

        public void loadScene(string sceneName, string bundlePath, bool showLoading = false)
        {
            Debug.Log("Loading scene " + sceneName + " of " + bundlePath);
            SceneManager.LoadScene(sceneName);
        }
    }
}

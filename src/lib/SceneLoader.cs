/*
 * On click, dispatches a SoundClipEvent with the configured clip and loads sceneName from
 * bundleName. If bundleName is empty, Start replaces it with the loader's lesson bundle path.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    public class SceneLoader : MonoBehaviour, IPointerClickHandler
    {
        public string bundleName;
        public string sceneName;

        [SerializeField] AudioClip clip;

        private void Start() {
            if( string.IsNullOrEmpty(bundleName) ) {
                bundleName = AssetBundleLoader.Instance.LessonBundlePath;
            }
        }

        public void OnPointerClick(PointerEventData eventData) {
            EventManager.Instance.Dispatch(new SoundClipEvent {audioClip = this.clip});
            AssetBundleLoader.Instance.loadScene(sceneName, bundleName, true);
        }
    }
}

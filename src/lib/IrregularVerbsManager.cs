/*
 * Builds the irregular-verb table and plays verb pronunciations in sequence. Awake starts an
 * asynchronous sound bundle load and reads the verb array from XML right away, so Start can
 * instantiate one row per verb and register each column's Text with its show-all toggle.
 * PlaySoundVerb gets word objects from PlayRow or PlaySoundClick and plays them one after another,
 * highlighting the current one. Each next step is scheduled with Invoke after the current clip's
 * length. Clips come from scene objects found by the uppercased word text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    [Serializable]
    public class IrregularVerb
    {
        public string greekText;
        public string infinitive;
        public string past;
        public string pastParticiple;
    }

    public class IrregularVerbsManager : MonoBehaviour
    {
        List<GameObject> soundObjectsList = new List<GameObject>();
        public GameObject prefabVerb;
        public Transform container;
        public IrregularVerb[] IrregularVerbsList;
        private int index;

        private Color defaultColor = new Color32(255, 255, 255, 255);
        public Color highlightColor;

        GameObject currentPlaying;

        public GameObject showAllInfinitive;
        public GameObject showAllPast;
        public GameObject showAllPastParticiple;

        void Awake()
        {
            // The bundle arrives over later frames, while the XML is read synchronously here and
            // is therefore ready before Start.
            StartCoroutine(loadAudioClips());
            LoadIrregularVerbList();
        }

        IEnumerator loadAudioClips()
        {
            yield return AssetBundleLoader.Instance.loadAssetAsync("IrregularSounds", "Assets/assets");
            Instantiate(AssetBundleLoader.Instance.loadedAsset);
        }

        public void PlaySoundVerb(List<GameObject> objectList)
        {
            soundObjectsList.Clear();
            // The list is copied and index reset, so a new request replaces any sequence in
            // progress.
            soundObjectsList = new List<GameObject>(objectList);
            index = 0;
            PlaySound();
        }
        private void PlaySound()
        {
            // Un-highlights the previous word, which matters when a new request interrupts one
            // that is still playing.
            if (currentPlaying != null)
            {
                currentPlaying.GetComponent<Type>().highlight.GetComponent<Image>().color = defaultColor;
            }

            // Clips are looked up by name, e.g. word "go" resolves to object "GO"; if no such
            // object exists, Find returns null and the clip access below throws.
            GameObject objFromList = GameObject.Find(soundObjectsList[index].GetComponent<Type>().text.text.ToUpper());
            AudioSource aSource = GetComponent<AudioSource>();

            // For "read", when the word object's third child is named "Infinitive", the clip comes
            // from "READ_I" instead of "READ".
            if (soundObjectsList[index].GetComponent<Type>().text.text == "read" && soundObjectsList[index].transform.GetChild(2).name == "Infinitive")
            {
                objFromList = GameObject.Find("READ_I");
            }

            aSource.clip = objFromList.GetComponent<AudioSource>().clip;
            aSource.Stop();
            aSource.Play();

            currentPlaying = soundObjectsList[index];
            soundObjectsList[index].GetComponent<Type>().highlight.GetComponent<Image>().color = highlightColor;
            Debug.Log(soundObjectsList[index].GetComponent<Type>().text.text);

            // Drops any pending advance from an interrupted sequence before scheduling the next
            // word after this clip's length in seconds.
            CancelInvoke();
            Invoke("PlayNextSoundInList", objFromList.GetComponent<AudioSource>().clip.length);
        }
        /// <summary>
        /// Un-highlights the finished word and moves on; after the last word, playback simply
        /// stops.
        /// </summary>
        void PlayNextSoundInList()
        {
            soundObjectsList[index].GetComponent<Type>().highlight.GetComponent<Image>().color = defaultColor;
            index++;
            if (index < soundObjectsList.Count)
            {
                PlaySound();
            }
        }

        /// <summary>
        /// Each row is parented after it is created, and localScale is then reset to 1 to undo the
        /// scaling SetParent applies while keeping the world transform.
        /// </summary>
        void Start()
        {
            foreach (IrregularVerb verb in IrregularVerbsList)
            {
                GameObject obj = Instantiate(prefabVerb);
                obj.GetComponent<Verb>().greekText.text = verb.greekText;
                obj.GetComponent<Verb>().infinitive.text = verb.infinitive;
                // Each column's Text joins its show-all toggle, so those toggles need non-null
                // texts lists.
                showAllInfinitive.GetComponent<ToggleVisibleAll>().texts.Add(obj.GetComponent<Verb>().infinitive);
                obj.GetComponent<Verb>().past.text = verb.past;
                showAllPast.GetComponent<ToggleVisibleAll>().texts.Add(obj.GetComponent<Verb>().past);
                obj.GetComponent<Verb>().pastParticiple.text = verb.pastParticiple;
                showAllPastParticiple.GetComponent<ToggleVisibleAll>().texts.Add(obj.GetComponent<Verb>().pastParticiple);
                obj.transform.SetParent(container);
                obj.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void LoadIrregularVerbList()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(IrregularVerb[]));
            // Reads DEFAULT_PATH/Assets/IrregularVerbs.xml; DTD processing is ignored and no
            // XmlResolver is set, so external references are not fetched.
            using (StreamReader reader = new StreamReader(MainSettings.Instance.DEFAULT_PATH + "/Assets/IrregularVerbs.xml"))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                IrregularVerbsList = (IrregularVerb[])serializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Serializes the current array to IrregularVerbs.xml relative to the working directory,
        /// not the path LoadIrregularVerbList reads.
        /// </summary>
        void WriteVerbsToXml()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(IrregularVerb[]));
            using (StreamWriter writer = new StreamWriter("IrregularVerbs.xml"))
            {
                serializer.Serialize(writer, IrregularVerbsList);
            }
        }
    }
}

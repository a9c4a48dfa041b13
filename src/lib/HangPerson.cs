/*
 * Scene manager for the word-guessing activity. It reads SceneData, loads saved progress into Save
 * under lessonID + sceneID, and runs the base start. Then it builds one HangPanel per configured
 * word and hands all the panels to the scene's SwitchPanel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
    public class HangPerson : MainManager
    {
        public SceneData SD;
        public HangPersonSave Save;

        [Space(20)] public List<HangWord> words;

        [Space(20)] [SerializeField] protected GameObject panelPrefab;
        [SerializeField] protected Transform panelParent;

        public override void Start() {
            SD = (SceneData) FindObjectOfType(typeof(SceneData));
            activityData = SD.activityData;
            SaveLoadManager.Instance.Load(SD.lessonID + SD.sceneID, Save);
            base.Start();


            for( int i=0; i<words.Count; i++ ) {
                GameObject panel = Instantiate(panelPrefab, panelParent);
                panel.GetComponent<HangPanel>().Generate(words[i]);
                ActivityObjects.Add(panel);
            }
            

            SwitchPanel sp = (SwitchPanel)FindObjectOfType(typeof(SwitchPanel));
            sp.Init(ActivityObjects);

        }
        /// <summary>
        /// Restart deliberately does nothing for this activity.
        /// </summary>
        public override void OnRestart(RestartEvent e) {
        }
    }

    


}

/*
 * Abstract base for activities that keeps score in a shared ActivityData and announces it through
 * EventManager. While enabled, it listens for check, restart, switch and correct events. A
 * CorrectEvent adds a point up to totalScore, and a restart zeroes the score after the subclass's
 * OnRestart has reset the objects. After each change, CheckCompleted dispatches either completion
 * or a disabled next-activity event, and UpdateScore dispatches the score pair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;



namespace lib {
    public abstract class MainManager : MonoBehaviour {

        public List<GameObject> ActivityObjects;
        public ActivityData activityData;

        /// <summary>
        /// These event objects are created once and reused, with their fields rewritten before each
        /// dispatch.
        /// </summary>
        private UpdateScoreEvent updateScoreEvent = new UpdateScoreEvent();
        private ActivityCompletedEvent activityCompletedEvent = new ActivityCompletedEvent();
        private NextActivityEvent nextActivityEvent = new NextActivityEvent();

        // Event Switched to other task if needed
        public SwitchEvent Switch { get; set; }

        [Header("Effects")]
        //effects in activity
        //---------------------------------
        public List<ActivityEffect> onCorrectEffects;
        public List<ActivityEffect> onRestartEffects;
        public List<ActivityEffect> onLoadEffects;
        //---------------------------------

        public virtual void Start() {
            UpdateScore();

            CheckCompleted();
        }
        public abstract void OnRestart(RestartEvent e);

        protected void OnSwitch(SwitchEvent e) {
            Switch = e;
        }

        protected void SetRestart(RestartEvent e) {
            activityData.isChecked = false;

            // The subclass reset runs while the activity is marked unchecked, before the score is
            // zeroed and sent out again.
            OnRestart(e);

            nextActivityEvent.isEnabled = false;

            EventManager.Instance.Dispatch(nextActivityEvent);
            activityData.score = 0;
            CheckCompleted();
            UpdateScore();
        }
        protected virtual void SetCheck(CheckEvent e) {
            activityData.isChecked = true;
            CheckCompleted();
            UpdateScore();
        }

        protected virtual void OnCorrect(CorrectEvent e) {
            // Capped so that repeated CorrectEvents can't push the score past totalScore; at 5 of
            // 5, a further event leaves the score at 5.
            if (activityData.score < activityData.totalScore) {
                activityData.score++;
            }

            if (activityData.score == activityData.totalScore) {
                activityData.isCompleted = true;
            }

            CheckCompleted();

            UpdateScore();
        }

        protected void CheckCompleted() {
            // Only equality counts: 3 of 5 dispatches a disabled next-activity event, while 5 of 5
            // dispatches the completed event.
            if (activityData.score == activityData.totalScore) {
                activityData.isCompleted = true;
                EventManager.Instance.Dispatch(activityCompletedEvent);
            } else {
                activityData.isCompleted = false;
                nextActivityEvent.isEnabled = false;
                EventManager.Instance.Dispatch(nextActivityEvent);
            }
        }

        public virtual void UpdateScore() {
            // A totalScore of zero counts as unset and throws, so it must be set before Start
            // runs.
            if (activityData.totalScore == 0) {
                throw new System.NotImplementedException("totalScore NOT initialized!!");
            }

            updateScoreEvent.score = activityData.score;
            updateScoreEvent.totalScore = activityData.totalScore;

            EventManager.Instance.Dispatch(updateScoreEvent);
        }

        public virtual void OnEnable() {
            EventManager.Instance.AddListener<CheckEvent>(SetCheck);
            EventManager.Instance.AddListener<RestartEvent>(SetRestart);
            EventManager.Instance.AddListener<SwitchEvent>(OnSwitch);
            EventManager.Instance.AddListener<CorrectEvent>(OnCorrect);
        }

        public virtual void OnDisable() {
            EventManager.Instance.RemoveListener<CheckEvent>(SetCheck);
            EventManager.Instance.RemoveListener<RestartEvent>(SetRestart);
            EventManager.Instance.RemoveListener<SwitchEvent>(OnSwitch);
            EventManager.Instance.RemoveListener<CorrectEvent>(OnCorrect);
            // Every running iTween is stopped when the manager is disabled.
            iTween.Stop();
        }

        public virtual void PlayEffects(GameObject go, List<ActivityEffect> activityEffects) {
            for (int i = 0; i < activityEffects.Count; i++) {
                activityEffects[i].PlayEffect(go);
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// The Check and Restart buttons of an activity scene (their onClick calls Check and Restart)
    /// and its score label, showing "score / total".
    /// </summary>
    public class ActivityControls : MonoBehaviour
    {
        public Text scoreText;

        public void Check()
        {
            EventManager.Instance.Dispatch(new CheckEvent());
        }

        public void Restart()
        {
            EventManager.Instance.Dispatch(new RestartEvent());
        }

        void OnEnable()
        {
            EventManager.Instance.AddListener<UpdateScoreEvent>(OnUpdateScore);
        }

        void OnDisable()
        {
            EventManager.Instance.RemoveListener<UpdateScoreEvent>(OnUpdateScore);
        }

        void OnUpdateScore(UpdateScoreEvent e)
        {
            scoreText.text = e.score + " / " + e.totalScore;
        }
    }
}

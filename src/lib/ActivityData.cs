using System;

namespace lib
{
    /// <summary>
    /// The result record of one activity. SceneData keeps it and stores it with the scene.
    /// </summary>
    [Serializable]
    public class ActivityData
    {
        public string name;
        public bool infoShow;
        public int score;
        public int totalScore;
        public bool isChecked;
        public bool isCompleted;
        public int attempts;
    }
}

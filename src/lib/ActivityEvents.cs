using UnityEngine;

namespace lib
{
    /// <summary>
    /// Asks the activity to start again.
    /// </summary>
    public class RestartEvent : CustomEvent
    {
    }

    /// <summary>
    /// Asks the activity to check its answers; targetObject names the one to check, when there is one.
    /// </summary>
    public class CheckEvent : CustomEvent
    {
        public GameObject targetObject { get; set; }
    }

    /// <summary>
    /// The object on show in a switch panel has changed.
    /// </summary>
    public class SwitchEvent : CustomEvent
    {
        public GameObject currentItem { get; set; }
    }

    public class UpdateScoreEvent : CustomEvent
    {
        public int score { get; set; }
        public int totalScore { get; set; }
    }

    public class NextActivityEvent : CustomEvent
    {
        public bool isEnabled { get; set; }
    }

    public class ActivityCompletedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Asks the switch panels to colour their knobs from the results.
    /// </summary>
    public class ColorKnobEvent : CustomEvent
    {
    }

    /// <summary>
    /// Asks the switch panels to set every knob back to Normal and show the first object.
    /// </summary>
    public class ResetKnobEvent : CustomEvent
    {
    }

    /// <summary>
    /// A hangman letter tile was clicked.
    /// </summary>
    public class HangStarClickEvent : CustomEvent
    {
        public GameObject item { get; set; }
    }
}

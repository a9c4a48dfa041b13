using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class Scrollbybutton : MonoBehaviour {
    public Scrollbar Target;
    public Button UP;
    public Button DOWN;
    public float Step = 0.1f;

    /// <summary>
    /// Disables DOWN at 0 and UP at 1. It must run on each value change to keep both buttons in
    /// step with the scrollbar.
    /// </summary>
    public void OnValueChanged()
    {
        DOWN.interactable = Target.value > 0f;
        UP.interactable = Target.value < 1f;
    }

    public void Increment()
    {
        // Clamping keeps the value in 0 to 1. For example, 0.95 + 0.1 becomes 1.
        Target.value = Mathf.Clamp(Target.value + Step, 0f, 1f);
    }

    public void Decrement()
    {
        Target.value = Mathf.Clamp(Target.value - Step, 0f, 1f);
    }
}

/// <summary>
/// The state of one answerable object or knob. Normal comes first, so new objects start Normal.
/// </summary>
public enum ActivityObjectState
{
    Normal,
    Selected,
    Correct,
    False
}

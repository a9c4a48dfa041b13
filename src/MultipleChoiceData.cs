using UnityEngine;

/// <summary>
/// Question data of one plane quiz scene. A '_' in a question marks a blank; the answers hold the
/// choices separated by '#', the first one right, and " ... " between the words of several blanks.
/// </summary>
public class MultipleChoiceData : MonoBehaviour
{
    /// <summary>
    /// Comma-separated indexes of the questions that show an image.
    /// </summary>
    public string questionsWithImages;
    /// <summary>
    /// A '*' in the first question labels every image question "Question N".
    /// </summary>
    [TextArea(2, 5)]
    public string[] questions;
    public string[] answers;
    public Sprite[] exerciseImages;
}

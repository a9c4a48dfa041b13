using UnityEngine;

/// <summary>
/// Event for pausing playlist by clicking on the pause all button
/// </summary>
public class PausePlayAllEvent : lib.CustomEvent
{
    /// <summary>
    /// Carries no data; listeners react to the event type alone.
    /// </summary>
    public PausePlayAllEvent() : base()
    {

    }
}

/// <summary>
/// Event for pausing playlist when another word is clicked
/// </summary>
public class PausePlaylistOnOneWordClickEvent : lib.CustomEvent
{
    public PausePlaylistOnOneWordClickEvent() : base()
    {

    }
}

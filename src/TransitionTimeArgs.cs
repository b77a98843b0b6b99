using UnityEngine;

/// <summary>
/// A mutable box passed by broadcast, so receivers can report a transition time.
/// </summary>
public class TransitionTimeArgs
{
    public float time;
}

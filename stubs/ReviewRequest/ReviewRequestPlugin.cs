// Stand-in for the ReviewRequestPlugin store-review prompt: no review is due unless the host says so; asking is counted.
using UnityEngine;

public static class ReviewRequestPlugin
{
    /// <summary>Host setter: whether a review is due (false by default and after Engine.Reset).</summary>
    public static bool reviewDue;

    /// <summary>How many times the game asked for a review (0 after Engine.Reset).</summary>
    public static int timesAsked;

    static ReviewRequestPlugin()
    {
        Engine.Resetting += () =>
        {
            reviewDue = false;
            timesAsked = 0;
        };
    }

    public static bool ShouldAskForReview()
    {
        return reviewDue;
    }

    public static void AskForReview()
    {
        ++timesAsked;
    }
}

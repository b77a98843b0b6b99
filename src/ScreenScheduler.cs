using UnityEngine;

/// <summary>
/// Keeps one screen inactive for a delay counted on the screen manager's unscaled clock; Update
/// reactivates it and returns true when the delay has passed.
/// </summary>
public class ScreenScheduler
{
    private GameObject screen;
    public float timeLeft;

    public ScreenScheduler(GameObject scrn, float time)
    {
        screen = scrn;
        screen.SetActive(false);
        timeLeft = time;
    }

    public bool Update()
    {
        timeLeft -= ScreenManager.instance.realTimeDelta;
        if (timeLeft <= 0.0f)
        {
            screen.SetActive(true);
            return true;
        }

        return false;
    }
}

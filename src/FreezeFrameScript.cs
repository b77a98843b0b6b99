using UnityEngine;

/// <summary>
/// Hit-stop: FreezeGame stops game time (TimeManager.deltaTime) for the given real seconds; Unity
/// time keeps running. A second call while frozen keeps whichever end is later.
/// </summary>
public static class FreezeFrameScript
{
	public static void FreezeGame(float duration)
	{
		TimeManager clock = TimeManager.instance;
		clock.hitStopEndTime = Mathf.Max(clock.hitStopEndTime, Time.realtimeSinceStartup + duration);
	}
}

using UnityEngine;

/// <summary>
/// The game clock. deltaTime is Unity's frame time under the game's own timeScale, and 0 while the
/// game is paused (PauseManager), held by Freezer or stopped by a FreezeFrameScript hit-stop.
/// Creates itself on first use; its settings live on that object, so they start fresh with each
/// scene (timeScale 1, nothing frozen).
/// </summary>
public class TimeManager : MonoBehaviour
{
	private static TimeManager _instance = null;

	private float _timeScale = 1f;

	// Set by Freezer.FreezeAll until UnfreezeAll.
	internal bool heldByFreezer = false;

	// Real time (Time.realtimeSinceStartup) at which the current hit-stop ends.
	internal float hitStopEndTime = 0f;

	public static TimeManager instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = new GameObject("TimeManager");
				_instance = g.AddComponent<TimeManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set to 0 to stop play (the boss intro) and back to 1; read as a "play is running" test.
	/// </summary>
	public static float timeScale
	{
		get { return instance._timeScale; }
		set { instance._timeScale = value; }
	}

	/// <summary>
	/// True while the game is paused. Freezes and hit-stops stop deltaTime but are not a pause, so
	/// the player's crash countdown (which runs on Unity time) keeps going through them.
	/// </summary>
	public static bool isPaused
	{
		get { return PauseManager.instance.isPaused; }
	}

	public static float deltaTime
	{
		get
		{
			TimeManager clock = instance;
			if (isPaused || clock.heldByFreezer || Time.realtimeSinceStartup < clock.hitStopEndTime)
			{
				return 0f;
			}
			return Time.deltaTime * clock._timeScale;
		}
	}

	/// <summary>
	/// Turns a factor meant to be applied once per frame at 60 fps into the factor for this frame's
	/// game time, so a decay follows time rather than frame count: 0.96 stays 0.96 over 1/60 s and
	/// is 1 while game time is stopped.
	/// </summary>
	public float GetGeometricScalar(float perFrameFactor)
	{
		return Mathf.Pow(perFrameFactor, deltaTime * 60f);
	}
}

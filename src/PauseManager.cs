using UnityEngine;

/// <summary>
/// Pauses play when the app leaves the screen and resumes it when the app comes back, after the
/// resume countdown. It belongs on the game scene's object tagged "pauseTrigger", which
/// GameFlowControl destroys when the game ends and WavePickerSpawner switches off with
/// "DisablePauseTrigger". Where no scene object holds one, instance makes a plain one that only
/// reports isPaused (false), so callers can always ask.
/// </summary>
public class PauseManager : MonoBehaviour
{
	// GameFlowControl's resume countdown shows 3, 2 and 1 a real second apart, then GO.
	public float resumeCountdownTime = 3f;

	private static PauseManager _instance = null;

	private bool _isPaused = false;
	private bool _resuming = false;
	private float _resumeAt;
	private float _timeScaleBeforePause = 1f;

	public static PauseManager instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = new GameObject("PauseManager");
				_instance = g.AddComponent<PauseManager>();
			}
			return _instance;
		}
	}

	public bool isPaused
	{
		get { return _isPaused; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		Messenger.AddListener("DisablePauseTrigger", DisablePauseTrigger);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("DisablePauseTrigger", DisablePauseTrigger);
	}

	void DisablePauseTrigger()
	{
		enabled = false;
	}

	/// <summary>
	/// Unity sends this to every script when the app leaves (true) or comes back to (false) the
	/// screen. Only an enabled pause trigger acts on it.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (!enabled || !gameObject.CompareTag("pauseTrigger"))
		{
			return;
		}

		if (paused)
		{
			Pause();
		}
		else if (_isPaused && !_resuming)
		{
			// GameFlowControl runs its 3-2-1-GO on real time, game time still stopped; play
			// resumes when it is over.
			_resuming = true;
			_resumeAt = Time.realtimeSinceStartup + resumeCountdownTime;
			Messenger.Invoke("preUnpause");
		}
	}

	/// <summary>
	/// Only a game that has started and is not over pauses: the intro countdown and the game over
	/// screens run on. Unity time stops too, so tweens, WaitForSeconds and physics hold.
	/// </summary>
	void Pause()
	{
		if (_isPaused)
		{
			// Leaving again during the resume countdown stays paused.
			_resuming = false;
			return;
		}

		if (!GameFlowControl.GameHasStarted || GameFlowControl.IsGameOver)
		{
			return;
		}

		_isPaused = true;
		_resuming = false;
		_timeScaleBeforePause = Time.timeScale;
		Time.timeScale = 0f;
		Messenger.Invoke("GamePaused");
	}

	void Update()
	{
		if (_resuming && Time.realtimeSinceStartup >= _resumeAt)
		{
			_resuming = false;
			_isPaused = false;
			Time.timeScale = _timeScaleBeforePause;
			Messenger.Invoke("GameUnpaused");
		}
	}
}

using UnityEngine;

/// <summary>
/// Measures unscaled frame time for scripts that must keep running while game time is slowed,
/// frozen or paused. realTimeDelta is refreshed once a frame, by this component's own Update or
/// by the first read in a frame, whichever comes first.
/// </summary>
public class IndependentTimeScale : MonoBehaviour
{
	private float _lastRealTime;
	private float _realTimeDelta;
	private int _lastFrame = -1;

	public float realTimeDelta
	{
		get
		{
			Refresh();
			return _realTimeDelta;
		}
	}

	void Awake()
	{
		// Added this frame: nothing has elapsed for it yet.
		_lastRealTime = Time.realtimeSinceStartup;
		_realTimeDelta = 0f;
		_lastFrame = Time.frameCount;
	}

	void OnEnable()
	{
		// Time spent disabled is not counted as one long frame.
		_lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		Refresh();
	}

	private void Refresh()
	{
		if (_lastFrame == Time.frameCount)
		{
			return;
		}
		_lastFrame = Time.frameCount;
		float now = Time.realtimeSinceStartup;
		_realTimeDelta = Mathf.Max(0f, now - _lastRealTime);
		_lastRealTime = now;
	}
}

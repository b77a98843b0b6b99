using UnityEngine;

/// <summary>
/// Destroys its object timeToLive seconds after Start. Counts game time (TimeManager, which
/// stops while play is paused or frozen) unless useRealTimescale is set, when it counts real
/// time. Start is public so pooled objects can restart the timer by hand. A weapon (an object with
/// a KillCounter) reports "weaponFinished" as it goes.
/// </summary>
public class DestroyObjectAfterElapsedTime : MonoBehaviour
{
	public float timeToLive = 1.0f;
	public bool useRealTimescale = false;

	private float _timeLeft;
	private float _lastRealTime;

	public void Start()
	{
		_timeLeft = timeToLive;
		_lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = useRealTimescale ? now - _lastRealTime : TimeManager.deltaTime;
		_lastRealTime = now;

		_timeLeft -= delta;
		if (_timeLeft <= 0f)
		{
			// A weapon that lasts a set time (the nuke's blast) is over when it goes.
			if (GetComponent<KillCounter>() != null)
			{
				Messenger<GameObject>.Invoke("weaponFinished", gameObject);
			}
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// Inspector wrapper for a GoKit scale tween: each time it starts (Start, then every re-enable)
/// the object goes back to the scale it was made with and tweens to endValue over duration,
/// after delay. isTimeScaleIndependent runs it on real time (e.g. during a pause countdown).
/// </summary>
public class GoKitScaleTweenComponent : MonoBehaviour
{
	public Vector3 endValue = Vector3.one;
	public float duration = 1f;
	public float delay = 0f;
	public bool isTimeScaleIndependent = false;

	private Vector3 _startScale;
	private GoTween _tween;
	private bool _started;

	void Awake()
	{
		_startScale = transform.localScale;
	}

	void Start()
	{
		// Start (not OnEnable) runs the first tween, so settings made just after Instantiate apply.
		_started = true;
		Run();
	}

	void OnEnable()
	{
		if (_started)
		{
			Run();
		}
	}

	void OnDisable()
	{
		Go.removeTween(_tween);
	}

	private void Run()
	{
		Go.removeTween(_tween);
		transform.localScale = _startScale;

		GoTweenConfig config = new GoTweenConfig();
		config.scale(endValue);
		config.setDelay(delay);
		config.isTimeScaleIndependent = isTimeScaleIndependent;
		_tween = new GoTween(transform, duration, config);
		Go.addTween(_tween);
	}
}

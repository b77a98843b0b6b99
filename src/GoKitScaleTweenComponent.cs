using UnityEngine;

/// <summary>
/// Inspector wrapper for a GoKit scale tween: when it starts the object tweens to endValue over
/// duration, after delay. isTimeScaleIndependent runs it on real time (e.g. during a pause countdown).
/// </summary>
public class GoKitScaleTweenComponent : MonoBehaviour
{
	public Vector3 endValue = Vector3.one;
	public float duration = 1f;
	public float delay = 0f;
	public bool isTimeScaleIndependent = false;

	void Start()
	{
		// Start (not Awake) runs the tween, so settings made just after Instantiate apply.
		GoTweenConfig config = new GoTweenConfig();
		config.scale(endValue);
		config.setDelay(delay);
		config.isTimeScaleIndependent = isTimeScaleIndependent;
		Go.addTween(new GoTween(transform, duration, config));
	}
}

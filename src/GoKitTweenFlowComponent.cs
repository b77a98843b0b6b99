using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector wrapper for a GoKit tween flow on its object: a timeline of scale steps, each
/// tweening the object's scale to its scale over its duration, starting startTime seconds into
/// the flow (a step starts from wherever the earlier ones left the scale). The flow plays each
/// time the object is enabled; SetupFlow builds and plays it again from the beginning with the
/// current settings (isTimeScaleIndependent runs it on real time).
/// </summary>
public class GoKitTweenFlowComponent : MonoBehaviour
{
	[System.Serializable]
	public class ScaleStep
	{
		public float startTime;
		public float duration = 1f;
		public Vector3 scale = Vector3.one;
	}

	public List<ScaleStep> steps = new List<ScaleStep>();
	public bool isTimeScaleIndependent = false;

	private Vector3 _startScale;
	private List<GoTween> _tweens = new List<GoTween>();

	void Awake()
	{
		_startScale = transform.localScale;
	}

	void OnEnable()
	{
		SetupFlow();
	}

	void OnDisable()
	{
		RemoveTweens();
	}

	public void SetupFlow()
	{
		RemoveTweens();
		transform.localScale = _startScale;

		foreach (ScaleStep step in steps)
		{
			GoTweenConfig config = new GoTweenConfig();
			config.scale(step.scale);
			config.setDelay(step.startTime);
			config.isTimeScaleIndependent = isTimeScaleIndependent;
			GoTween tween = new GoTween(transform, step.duration, config);
			_tweens.Add(tween);
			Go.addTween(tween);
		}
	}

	private void RemoveTweens()
	{
		foreach (GoTween tween in _tweens)
		{
			Go.removeTween(tween);
		}
		_tweens.Clear();
	}
}

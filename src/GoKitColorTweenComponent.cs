using UnityEngine;

/// <summary>
/// Inspector wrapper for a GoKit colour tween on its object's sprite (a tk2d sprite, else an NGUI
/// widget, else the renderer's material): each time it starts (Start, then every re-enable) the
/// colour goes back to what it was made with and tweens to endValue over duration, after delay.
/// isTimeScaleIndependent runs it on real time (e.g. during a pause countdown).
/// </summary>
public class GoKitColorTweenComponent : MonoBehaviour
{
	public Color endValue = Color.white;
	public float duration = 1f;
	public float delay = 0f;
	public bool isTimeScaleIndependent = false;

	private object _target;
	private Color _startColor;
	private GoTween _tween;
	private bool _started;

	void Awake()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		UIWidget widget = GetComponent<UIWidget>();
		if (sprite != null)
		{
			_target = sprite;
			_startColor = sprite.color;
		}
		else if (widget != null)
		{
			_target = widget;
			_startColor = widget.color;
		}
		else if (renderer != null)
		{
			_target = renderer.material;
			_startColor = renderer.material.color;
		}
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
		if (_target == null)
		{
			return;
		}
		SetColor(_startColor);

		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new ColorTweenProperty("color", endValue));
		config.setDelay(delay);
		config.isTimeScaleIndependent = isTimeScaleIndependent;
		_tween = new GoTween(_target, duration, config);
		Go.addTween(_tween);
	}

	private void SetColor(Color c)
	{
		if (_target is tk2dBaseSprite)
		{
			((tk2dBaseSprite)_target).color = c;
		}
		else if (_target is UIWidget)
		{
			((UIWidget)_target).color = c;
		}
		else if (_target is Material)
		{
			((Material)_target).color = c;
		}
	}
}

using UnityEngine;

/// <summary>
/// Fades its UISprite in (or out) with a GoKit tween each time it starts (Start, then every
/// re-enable): the sprite keeps its own colour and its alpha goes from startAlpha to endAlpha
/// over duration, after delay. GetStartingColor gives the colour the sprite shows before the
/// transition runs, so others (NGUIPixelPerfectHelper) can put it back.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class GoKitColorUISpriteTransitionComponent : MonoBehaviour
{
	public float startAlpha = 0f;
	public float endAlpha = 1f;
	public float duration = 1f;
	public float delay = 0f;

	private UISprite _sprite;
	private GoTween _tween;
	private bool _started;

	public Color GetStartingColor(Color current)
	{
		return new Color(current.r, current.g, current.b, startAlpha);
	}

	void Awake()
	{
		_sprite = GetComponent<UISprite>();
	}

	void Start()
	{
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
		Color current = _sprite.color;
		_sprite.color = GetStartingColor(current);

		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new ColorTweenProperty("color", new Color(current.r, current.g, current.b, endAlpha)));
		config.setDelay(delay);
		_tween = new GoTween(_sprite, duration, config);
		Go.addTween(_tween);
	}
}

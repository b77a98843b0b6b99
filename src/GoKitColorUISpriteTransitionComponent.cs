using UnityEngine;

/// <summary>
/// Fades its UISprite in (or out) with a GoKit tween when it starts: the sprite keeps its own
/// colour and its alpha goes from startAlpha to endAlpha over duration, after delay. GetStartingColor gives the colour the sprite shows before the
/// transition runs, so others (NGUIPixelPerfectHelper) can put it back.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class GoKitColorUISpriteTransitionComponent : MonoBehaviour
{
	public float startAlpha = 0f;
	public float endAlpha = 1f;
	public float duration = 1f;
	public float delay = 0f;

	public Color GetStartingColor(Color current)
	{
		return new Color(current.r, current.g, current.b, startAlpha);
	}

	void Start()
	{
		UISprite sprite = GetComponent<UISprite>();
		Color current = sprite.color;
		sprite.color = GetStartingColor(current);

		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new ColorTweenProperty("color", new Color(current.r, current.g, current.b, endAlpha)));
		config.setDelay(delay);
		Go.addTween(new GoTween(sprite, duration, config));
	}
}

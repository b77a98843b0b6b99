using UnityEngine;

/// <summary>
/// Inspector wrapper for a GoKit colour tween on its object's sprite (a tk2d sprite, else an NGUI
/// widget, else the renderer's material): when it starts the colour tweens to endValue over
/// duration, after delay. isTimeScaleIndependent runs it on real time (e.g. during a pause countdown).
/// </summary>
public class GoKitColorTweenComponent : MonoBehaviour
{
	public Color endValue = Color.white;
	public float duration = 1f;
	public float delay = 0f;
	public bool isTimeScaleIndependent = false;

	void Start()
	{
		// Start (not Awake) runs the tween, so settings made just after Instantiate apply.
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		UIWidget widget = GetComponent<UIWidget>();
		object target = sprite != null ? sprite : widget != null ? (object)widget : renderer != null ? renderer.material : null;
		if (target == null)
		{
			return;
		}

		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new ColorTweenProperty("color", endValue));
		config.setDelay(delay);
		config.isTimeScaleIndependent = isTimeScaleIndependent;
		Go.addTween(new GoTween(target, duration, config));
	}
}

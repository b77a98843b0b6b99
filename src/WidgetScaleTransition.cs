/*
 * Scales the widget with iTween toward set end scales, ignoring time scale. A start scale is
 * forced up front only when initializeAtStartScale is set. The onstart callbacks still set it when
 * each tween begins after its delay. Durations are reported as delay plus tween time.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/ScaleTransition")]
public class WidgetScaleTransition : WidgetBaseTransition
{
    /// <summary>
    /// When false, the widget keeps its current scale through the delay until the onstart callback
    /// snaps it to the start scale.
    /// </summary>
    public bool initializeAtStartScale;

    public float scaleInDelay;

    public float scaleOutDelay;

    public float scaleInTime = 1f;
    /// <summary>
    /// All scales default to one, so an unconfigured transition shows no visible change.
    /// </summary>
    public Vector3 transInStartScale = Vector3.one;
    public Vector3 transInEndScale = Vector3.one;
    public iTween.EaseType scaleInEaseType = iTween.EaseType.easeOutCubic;

    public float scaleOutTime = 1f;
    public Vector3 transOutStartScale = Vector3.one;
    public Vector3 transOutEndScale = Vector3.one;
    public iTween.EaseType scaleOutEaseType = iTween.EaseType.easeOutCubic;

	protected override void Start()
	{
		base.Start();
	}

    protected override void OnTransitionInStart()
    {
        if (initializeAtStartScale)
        {
            gameObject.transform.localScale = transInStartScale;
        }
    }

	protected override void _TransitionIn()
	{
        if (initializeAtStartScale)
        {
            gameObject.transform.localScale = transInStartScale;
        }

        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", transInEndScale,
            "easetype", scaleInEaseType,
            "time", scaleInTime,
            "delay", scaleInDelay,
            "onstart", "OnStartScaleIn",
            "onstarttarget", gameObject,
            "ignoretimescale", true));
	}

	protected override void _TransitionOut()
	{
        if (initializeAtStartScale)
        {
            gameObject.transform.localScale = transOutStartScale;
        }

        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", transOutEndScale,
            "easetype", scaleOutEaseType,
            "time", scaleOutTime,
            "delay", scaleOutDelay,
            "onstart", "OnStartScaleOut",
            "onstarttarget", gameObject,
            "ignoretimescale", true));
	}

	private void OnStartScaleIn()
	{
        gameObject.transform.localScale = transInStartScale;
	}


	private void OnStartScaleOut()
	{
        gameObject.transform.localScale = transOutStartScale;
	}

    protected override float _GetTransInTime()
    {
        // For example, a 0.5 delay and the default 1 second tween report 1.5.
        return scaleInDelay + scaleInTime;
    }

    protected override float _GetTransOutTime()
    {
        return scaleOutDelay + scaleOutTime;
    }
}

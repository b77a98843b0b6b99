/*
 * Moves the widget in local space between set positions with iTween, ignoring time scale.
 * Transition in snaps to its start position in the start hook, again just before the tween, and
 * again when the tween begins after its delay. Transition out snaps to its start only when its
 * tween begins. Durations are reported as delay plus tween time.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/PositionTransition")]
public class WidgetPositionTransition : WidgetBaseTransition
{
	public float positionInDelay;
	public Vector3 transInStartPosition;
	public Vector3 transInEndPosition;

	public float positionInTime = 1f;
	public iTween.EaseType positionInEaseType = iTween.EaseType.easeOutCubic;

	public float positionOutDelay;
	public Vector3 transOutStartPosition;
	public Vector3 transOutEndPosition;

	public float positionOutTime = 1f;
	public iTween.EaseType positionOutEaseType = iTween.EaseType.easeOutCubic;

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnTransitionInStart()
	{
		gameObject.transform.localPosition = transInStartPosition;
	}

	protected override void _TransitionIn()
	{
		gameObject.transform.localPosition = transInStartPosition;
        
		iTween.MoveTo(gameObject, 
						iTween.Hash(
							"position", transInEndPosition,
							"isLocal", true,
							"easetype", positionInEaseType,
							"time", positionInTime,
							"delay", positionInDelay,
							"onstart", "OnStartPositionIn",
							"onstarttarget", gameObject,
                            "ignoretimescale", true));
	}

	protected override void _TransitionOut()
	{
		iTween.MoveTo(gameObject,
						iTween.Hash(
							"position", transOutEndPosition,
							"isLocal", true,
							"easetype", positionOutEaseType,
							"time", positionOutTime,
							"delay", positionOutDelay,
							"onstart", "OnStartPositionOut",
							"onstarttarget", gameObject,
                            "ignoretimescale", true));
	}

	private void OnStartPositionIn()
	{
		// iTween calls this when the delayed move actually begins, putting the widget back at the
		// in start position at that moment.
		gameObject.transform.localPosition = transInStartPosition;
	}

	private void OnStartPositionOut()
	{
		// Jumps to the out start position once positionOutDelay has passed; until then the widget
		// stays where it was.
		gameObject.transform.localPosition = transOutStartPosition;
	}

    protected override float _GetTransInTime()
    {
        // For example, a 0.25 delay and the default 1 second move report 1.25.
        return positionInDelay + positionInTime;
    }

    protected override float _GetTransOutTime()
    {
        return positionOutDelay + positionOutTime;
    }
}

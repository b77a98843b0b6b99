/*
 * Rotates the widget in local space with iTween by the Euler difference between a start and an end
 * rotation, ignoring time scale. Each direction snaps to its start rotation just before the tween
 * and again when the tween begins after its delay. Transition in also snaps in its start hook.
 * Durations are reported as delay plus tween time.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/RotationTransition")]
public class WidgetRotationTransition : WidgetBaseTransition
{
	public float rotationInDelay;
	public Vector3 transInStartRotation;
	public Vector3 transInEndRotation;

	public float rotationInTime = 1f;
	public iTween.EaseType rotationInEaseType = iTween.EaseType.easeOutCubic;

	public float rotationOutDelay;
	public Vector3 transOutStartRotation;
	public Vector3 transOutEndRotation;

	public float rotationOutTime = 1f;
	public iTween.EaseType rotationOutEaseType = iTween.EaseType.easeOutCubic;


	protected override void Start()
	{
		base.Start();
	}

	protected override void OnTransitionInStart()
	{
		gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
	}

	protected override void _TransitionIn()
	{
        gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
		// RotateAdd adds a relative amount, so the end rotation is reached only from the start
		// rotation. For example, start (0,0,-90) and end (0,0,0) give an amount of (0,0,90).
		Vector3 amount = transInEndRotation - transInStartRotation;

		iTween.RotateAdd(gameObject, 
						iTween.Hash(
							"amount", amount,
							"isLocal", true,
							"easetype", rotationInEaseType,
							"time", rotationInTime,
							"delay", rotationInDelay,
							"onstart", "OnStartRotationIn",
							"onstarttarget", gameObject,
                            "ignoretimescale", true));
	}

	protected override void _TransitionOut()
	{

        gameObject.transform.localRotation = Quaternion.Euler(transOutStartRotation);
        // Snapping to the out start first makes the added amount land on transOutEndRotation,
        // whatever rotation the in transition left behind.
        Vector3 amount = transOutEndRotation - transOutStartRotation;

		iTween.RotateAdd(gameObject,
						iTween.Hash(
							"amount", amount,
							"isLocal", true,
							"easetype", rotationOutEaseType,
							"time", rotationOutTime,
							"delay", rotationOutDelay,
							"onstart", "OnStartRotationOut",
							"onstarttarget", gameObject,
                            "ignoretimescale", true));

	}

	private void OnStartRotationIn()
	{
		gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
	}

	private void OnStartRotationOut()
	{
        // Runs when the delayed rotation begins and reapplies the out start rotation at that
        // moment.
        gameObject.transform.localRotation = Quaternion.Euler(transOutStartRotation);
	}

    protected override float _GetTransInTime()
    {
        return rotationInDelay + rotationInTime;
    }

    protected override float _GetTransOutTime()
    {
        return rotationOutDelay + rotationOutTime;
    }
}

/*
 * Drives the player animator's "Velocity" parameter from a physics spring point's x offset from an
 * anchor. Start unparents both, so they no longer move with this object. Each frame, unless
 * paused, the player's heading speed pushes the point along +X, and its offset is scaled into
 * -1..1. On "RemovedPlayer" the unparented objects are destroyed along with this one.
 */
using UnityEngine;

public class PlayerSpringControl : MonoBehaviour
{
	public Rigidbody springPoint;
	public GameObject anchor;
	public PlayerControl player;
	public float forceMultiplier = 1.0f;
	public float threshold = 0.0f;
	public Animator playerAnim;
	
	public float maxDistance;
	public float backMaxDistance;
	
	void Start ()
	{
		anchor.transform.parent = null;
		
		springPoint.gameObject.transform.parent = null;
	}
	
	void OnEnable()
	{
        Messenger.AddListener("RemovedPlayer", PlayerDeleted);
	}
	
	void OnDisable()
	{
        Messenger.RemoveListener("RemovedPlayer", PlayerDeleted);
	}
	
	void PlayerDeleted()
	{
		// The spring point and anchor were unparented, so they have to be destroyed on their own.
		if (springPoint != null) Destroy(springPoint.gameObject);
		if (anchor != null) Destroy(anchor);
		Destroy(this.gameObject);
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
	 	Gizmos.DrawLine(anchor.transform.position, anchor.transform.position + (Vector3.right*maxDistance));
		Gizmos.DrawLine(anchor.transform.position, anchor.transform.position + (Vector3.left*backMaxDistance));
	}
	
	void Update ()
	{
		if (PauseManager.instance.isPaused) return;
		
		// do the spring math!
		float speed = player.lastHeading.magnitude;
		// Speeds at or below the threshold add no force.
		if (speed > threshold)
			springPoint.AddForce(Vector3.right*speed*forceMultiplier);
		
		// now get the difference
		Vector3 diff = springPoint.gameObject.transform.position - anchor.transform.position;
		
		// and we want just x
		float x = diff.x;
		
		float unlimitedValue = x / maxDistance;
		float value = Mathf.Clamp(unlimitedValue, -1.0f, 1.0f);
		
		// Backward offsets use backMaxDistance instead. Example: a maxDistance of 2 and an x of 1
		// give 0.5, while a backMaxDistance of 4 and an x of -2 give -0.5.
		if (x < 0)
		{
			float unlimBackwardsValue = x/backMaxDistance;
			
			value = Mathf.Clamp(unlimBackwardsValue, -1.0f, 1.0f);
		}
		
		playerAnim.SetFloat("Velocity", value);
		
	}
}

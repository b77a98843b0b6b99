/*
 * Turns the player's current speed into a sprite frame index from 0 to maxFrame, for
 * DotCostumeFrameAdaptor to display.
 */
using UnityEngine;

public class DotCostumeFrameManager : MonoBehaviour
{
	[HideInInspector]
	public int currentFrame;	
	public int maxFrame = 9;
	public float maxSpeed = 20f;
	
	private PlayerControl player;
	
	void Start()
	{
		this.player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}

	void Update()
	{
		Vector3 direction = this.player.lastHeading;
		float speed = direction.magnitude;
		speed = Mathf.Clamp( speed, 0f, this.maxSpeed );
		float ratio = speed / this.maxSpeed;
		
		// Speed is clamped before division, so the ratio stays within 0 to 1. With maxSpeed 20 and
		// maxFrame 9, speed 10 gives 4.5, which the cast truncates to frame 4, and any speed of 20
		// or more gives frame 9.
		this.currentFrame = (int)Mathf.Lerp( 0f, this.maxFrame, ratio );
	}
}

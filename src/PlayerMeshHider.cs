/*
 * Hides the player's mesh and shows it again after a delay, counting active hiders in a static
 * shared by all instances. A hider with showMesh false adds one and hides the mesh when the count
 * becomes 1. A hider with showMesh true removes one and shows the mesh when the count reaches zero
 * or below, then resets the count to zero.
 */
using UnityEngine;

public class PlayerMeshHider : MonoBehaviour
{
	public float delay = 0;
	public bool showMesh = false;
	private PlayerMountData data;
	private float timeLeft = 0;
	private bool triggered = false;
	
	private static int hiderCount = 0;
		
	void Start ()
	{
		triggered = false;
		timeLeft = delay;
		data = GameObject.FindGameObjectWithTag("Player").GetComponent< PlayerMountData >();
	}

	void Update ()
	{
		timeLeft -= TimeManager.deltaTime;
		// Fires once, after delay seconds of TimeManager time.
		if (timeLeft <= 0 && !triggered)
		{
			triggered = true;

			// first up is checking if this hider is to hide a mesh
			if (!showMesh)
			{
				hiderCount++;
			}
			else
			{
				hiderCount--;
			}
			
			if (!showMesh && hiderCount == 1)
			{
				data.playerMesh.SetActive(false);
			}

			if (showMesh && hiderCount <= 0)
			{
				// sanity check
				hiderCount = 0;
				data.playerMesh.SetActive(true);
			}
		}
	}
	
	public void ShowMeshAndDisable() {
		hiderCount--;

		if (hiderCount <= 0) {
			// sanity check
			hiderCount = 0;
			data.playerMesh.SetActive(true);
			this.enabled = false;
		}
	}
}

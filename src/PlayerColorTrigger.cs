/*
 * Registers with the player's PlayerColorControl. Each frame the player is within this sphere's x
 * extent in the XY plane, it blends the player color from targetColor at the center to the default
 * color at the edge.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Weapons/Player Color Trigger")]
[RequireComponent(typeof(SphereCollider))]
public class PlayerColorTrigger : MonoBehaviour
{
	public Color targetColor;
	
	private PlayerColorControl controller;
	private SphereCollider colorCollider;
	
	private Color defaultColor;
	
	void Start()
	{
		colorCollider = gameObject.GetComponent<Collider>() as SphereCollider;
		// Requires an object tagged "Player" that carries a PlayerColorControl to exist when Start
		// runs.
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerColorControl>();
		controller.AddColorTrigger(this);
		
		defaultColor = controller.defaultColor;

	}
	
	void OnDestroy()
	{
		// Start may not have run yet.
		if (controller != null) controller.RemoveColorTrigger(this);
	}
	
	void OnDisable()
	{
		if (controller != null) controller.RemoveColorTrigger(this);
	}
	
	void Update()
	{
		Vector3 thisPos = gameObject.transform.position;
		// z is zeroed on both positions so that only planar distance counts.
		thisPos.z = 0;
		
		Vector3 controllerPos = controller.gameObject.transform.position;
		controllerPos.z = 0;
		
		Vector3 diff = (controllerPos - thisPos);
		float distanceBetweenPlayerAndColorPoint = diff.magnitude;
		
		float colorDistance = colorCollider.bounds.extents.x;
		
		if(distanceBetweenPlayerAndColorPoint <= colorDistance)
		{
			// Example: an extent of 4 and a distance of 1 give percent 0.25, a color three
			// quarters of the way toward targetColor. With several triggers in range, each
			// SetColor call overwrites the previous one.
			float percent = distanceBetweenPlayerAndColorPoint/colorDistance;
			Color current = Color.Lerp(targetColor, defaultColor, percent);
			
			controller.SetColor(current);
		}
	}
}

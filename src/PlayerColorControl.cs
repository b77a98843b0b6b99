/*
 * Holds the player's core material color and the set of PlayerColorTrigger components that may
 * tint it. Triggers push colors through SetColor, and the default color comes back only when no
 * trigger is registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerColorControl : MonoBehaviour
{
	public SkinnedMeshRenderer mesh;
	
	public Color defaultColor = new Color(0.484375f,0.484375f,0.484375f, 1.0f);
	public Color nukeColor = new Color(0.65234375f,0.37109375f,0.0f, 1.0f);
	[HideInInspector]
	public Color currentColor;
	
	private List<PlayerColorTrigger> colorTriggers;
	
	private Material _coreMaterial;
	
	void Start()
	{
		colorTriggers = new List<PlayerColorTrigger>();
		
		// Renderer.materials gives this renderer its own material instances, so tinting here does
		// not change other objects that share the material.
		_coreMaterial = mesh.materials[0];
		_coreMaterial.SetColor("_Color", defaultColor);
	}
	
	void Update()
	{
		if(colorTriggers.Count == 0)
		{
			SetColor(defaultColor);
		}
	}
	
	public void AddColorTrigger(PlayerColorTrigger trigger)
	{
		// Duplicate registrations are ignored, so a single RemoveColorTrigger call fully
		// unregisters a trigger.
		if(!colorTriggers.Contains(trigger))
			colorTriggers.Add(trigger);
	}
	
	public void RemoveColorTrigger(PlayerColorTrigger trigger)
	{
		colorTriggers.Remove(trigger);
	}	
	
	public void SetColor(Color c)
	{
		currentColor = c;
		_coreMaterial.SetColor("_Color", currentColor);
	}
}

/*
 * Switches the player's collider between solid and trigger in response to Messenger events: solid
 * after "BossSpawned", trigger again after "dotValueMultipliedPopOut".
 */
using UnityEngine;

public class PlayerColliderControl : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Listeners are added and removed in matching enable/disable pairs, so a disabled object
	/// receives no events.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener("dotValueMultipliedPopOut", OnBossDied);
		Messenger.AddListener("BossSpawned", OnBossSpawned);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("dotValueMultipliedPopOut", OnBossDied);	
		Messenger.RemoveListener("BossSpawned", OnBossSpawned);
	}

	void OnBossSpawned()
	{
		transform.GetComponent<Collider>().isTrigger = false;
	}

	void OnBossDied()
	{
		transform.GetComponent<Collider>().isTrigger = true;
	}	
}

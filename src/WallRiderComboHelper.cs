/*
 * Relays a Player collider entering or leaving this trigger as "StartWallRide" or "EndWallRide",
 * passing this object and the player's. Stay events are not handled, so only entering and leaving
 * are reported.
 */
using UnityEngine;

public class WallRiderComboHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		OnStartWallRider(other);
	}
	
	void OnTriggerExit(Collider other)
	{
		OnEndWallRider(other);
	}
	
	private void OnStartWallRider(Collider other)
	{
		if( other.CompareTag("Player") )
		{
			Messenger<GameObject,GameObject>.Invoke("StartWallRide", gameObject, other.gameObject);
		}
	}
	
	private void OnEndWallRider(Collider other)
	{
		if( other.CompareTag("Player") )
		{
			Messenger<GameObject,GameObject>.Invoke("EndWallRide", gameObject, other.gameObject);
		}
	}
}

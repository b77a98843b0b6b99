/*
 * Gives the axe a random starting rotation about the view axis. When it hits the right wall, it
 * freezes and hands off to the owning AxeBoss. On trigger contact, it kills the player if the
 * player is killable.
 */
using UnityEngine;

public class AxeBossHelper : MonoBehaviour {

	public GameObject		axeBossScriptOwner;
	
	void Start () {
		
		// random angle facing (cheesy)
		gameObject.transform.rotation = Quaternion.AngleAxis( Random.Range( 0, 360 ), Vector3.forward );
	}
	
	void Update () {
	}
	
	void OnCollisionEnter( Collision collision )
	{
		if( collision.gameObject.CompareTag("rightWall") )
		{
			gameObject.rigidbody.isKinematic = true;    // Stop all movement.
			AxeBoss puppetMaster = axeBossScriptOwner.GetComponent<AxeBoss>();
			puppetMaster.HitWall();
		}
	}
	
	void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.CompareTag("Player") )
		{
			PlayerControl control = other.gameObject.GetComponent<PlayerControl>();
			if( control.IsKillable() )
			{
				control.CrashAndBurn();  // Let the player die!
			}
		}
	}
}

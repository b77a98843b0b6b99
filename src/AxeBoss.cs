/*
 * Launches the axe body away from the wall with a spin and keeps its collider spheres from
 * colliding with the left, top and bottom walls and every crate box. Defeat or a wall hit spawns
 * an enemy dot at each marker, switches it to physics behavior, and hands it the axe's rigidbody
 * and a rightward force. A wall hit then destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AxeBoss : MonoBehaviour {

	public GameObject 			axeBody;
	public List<GameObject> 	dotSpawnMarkers;
	public List<GameObject> 	colliders;
	public GameObject 			flash;
	
	void Start () {
		
		// add a slight forward ( away from the wall ) impulse and a spin
		axeBody.rigidbody.AddForce( new Vector3( 4f, 0f, 0f), ForceMode.Impulse );
		axeBody.rigidbody.AddTorque( Vector3.forward * -0.5f, ForceMode.Impulse );
		
		// make sure colliders aren't hitting walls
		GameObject leftWall = GameObject.FindGameObjectWithTag("leftWall");
		GameObject topWall = GameObject.FindGameObjectWithTag( "topWall" );
		GameObject bottomWall = GameObject.FindGameObjectWithTag("bottomWall");
		GameObject[] crateBoxes = GameObject.FindGameObjectsWithTag("crateBox");
	
		foreach ( GameObject sphere in colliders ) {
			Physics.IgnoreCollision( sphere.collider, leftWall.collider );
			Physics.IgnoreCollision( sphere.collider, topWall.collider );
			Physics.IgnoreCollision( sphere.collider, bottomWall.collider );
			
			foreach ( GameObject box in crateBoxes ) {
				Physics.IgnoreCollision( box.collider, sphere.collider );
			}			
		}
			
		// The flash's y scale eases to zero over 0.6 s after a 0.3 s delay.
		iTween.ScaleTo( flash, iTween.Hash(
											"y", 0,
											"easetype", iTween.EaseType.easeOutExpo,
											"time", 0.6f,
											"delay", 0.3f ) );


	}
	
	void Update () {
	}
	
	
	public void OnBossDefeated()
	{
		SpawnDotsOnAxe();
	}

	private void SpawnDotsOnAxe()
	{
		foreach( GameObject dotMarker in dotSpawnMarkers )
		{
			GameObject dot = EnemyDotAI.CreateEnemyDot( dotMarker.transform.position );
			
			// A null dot ends the whole loop, so markers after it get no dot.
			if( dot == null )
				return;  // no more free enemies, just bail
			
			EnemyDotAI behavior = dot.GetComponent<EnemyDotAI>();
			behavior.disableBounceMovement = true;
			behavior.ChangeToState( "PhysicsDotBehavior" );
			
			PhysicsDotBehavior phyBeh = dot.GetComponent<PhysicsDotBehavior>();
			phyBeh.TransferEnergy( axeBody.rigidbody );
			phyBeh.SetInitialForce( Vector3.right * 4f );
		}
	}
	
	public void HitWall()
	{
		SpawnDotsOnAxe();
		Destroy( gameObject );
	}
}

/*
 * Fires a new enemy dot toward the player every reloadSpeed seconds and eases the turret toward
 * the direction of its last shot. Each shot is instantiated at the barrel mount and given that
 * direction and fireSpeed. Because no collision manager is assigned, EnemyDotAI's own Start
 * registers the shot.
 */
using UnityEngine;

public class EnemyTurretControl : MonoBehaviour
{
	private	Transform		_transform;
	
	public float fireSpeed = 4f;
	private float currentReloadTime;
	public float reloadSpeed = 6f;
	
	//The prefab that we are going to fire
	public GameObject enemyPrefabToFire;
	
	public GameObject barrelMount;
	
	Vector3 aimVector;
	
	void Awake() {
		_transform 					= gameObject.transform;
	}
	
	void Start () {
		currentReloadTime 			= reloadSpeed;
		aimVector 					= Vector3.right;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateFiring();
		TurnTurret(aimVector);
	}
	
	void UpdateFiring() {
		currentReloadTime 			-= TimeManager.deltaTime;
		
		if(currentReloadTime <= 0) {
			currentReloadTime 		= reloadSpeed;
			FireEnemy();
		}
	}
	
	void FireEnemy() {
		
		Vector3 pos 				= barrelMount.transform.position;
		
		Vector3 direction 			= TargetPlayer();
		
		//keep the turret pointing at where it last fired
		aimVector					= direction;
		
		// enemyPrefabToFire must carry an EnemyDotAI, or the lines below throw. The speed set here
		// becomes the base that SafeStart scales by difficulty.
		GameObject enemy 			= (Instantiate(enemyPrefabToFire, pos, Quaternion.identity)) as GameObject;
		
		EnemyDotAI ai 				= enemy.GetComponent<EnemyDotAI>();
		
		ai.direction 				= direction;
		ai.speed 					= fireSpeed;
	}
	
	void TurnTurret(Vector3 direction) {
		//Rotation of the Turret
		Quaternion _turretRotation 	= Quaternion.AngleAxis(Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg, Vector3.forward);
		
		// Covers 12% of the remaining angle each frame, so the turn slows as the turret nears its
		// aim.
		_transform.rotation 		= Quaternion.Slerp(_transform.rotation, _turretRotation, 0.12f);
	}
	
	Vector3 TargetPlayer() {
		GameObject player 			= GameObject.FindGameObjectWithTag("Player");

		Vector3 pPos 				= player.transform.position;
		Vector3 dotPos 				= _transform.position;
		
		Vector3 vecToP 				= pPos - dotPos;
		
		vecToP.Normalize();
		
		return vecToP;
	}
}

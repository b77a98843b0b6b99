using UnityEngine;

public class CapturedEnemy : EnemyBehavior {

	// Use this for initialization
	public override void Start () {
	}
	
	void OnEnable(){
		(gameObject.GetComponent<SphereCollider>()).enabled = false;
		//zero out any movement, but only if the rigidbody isn't kinematic
		if(gameObject.rigidbody != null && gameObject.rigidbody.isKinematic == false){
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}

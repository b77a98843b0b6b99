/*
 * Moves a skewer in a straight line along direction at speed, after a delay of timeTilLaunch
 * seconds, facing its direction from Start. CreateEnemySkewer takes one from the pool, restarts
 * its DestroyObjectAfterElapsedTime timer, sets direction, speed and position, then calls Start so
 * a reused skewer re-aims and re-arms its delay.
 */
using UnityEngine;

public class EnemySkewer : MonoBehaviour {
	public float speed = 1f;
	
	private Transform _transform;
	
	[HideInInspector]
	public Vector3 direction = Vector3.right;
	
	public float 	timeTilLaunch 	= 3.0f;
	float 			timLeft;
	
	void Awake() {
		_transform 					= gameObject.transform;
	}
	
	void Start () {
        timLeft = timeTilLaunch;
		float angle 				= Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg;
		Quaternion rot 				= Quaternion.AngleAxis(angle, Vector3.forward);
		_transform.rotation 				= rot;
	}
	
	// Update is called once per frame
	void Update (){
		timLeft -= TimeManager.deltaTime;
		if ( timLeft > 0 ) {
			return;
		}
		
		Vector3 pos = _transform.position;
		
		// direction is used as given, so its length multiplies speed.
		pos 		+= direction * speed * TimeManager.deltaTime;
		
		_transform.position 			= pos;
	}
	
	public static GameObject CreateEnemySkewer( Vector3 pos, Vector3 direction, float speed ) {
		GameObject go 					= ObjectPool.instance.GetObjectForType( "skewerPF", false );
		DestroyObjectAfterElapsedTime d = go.GetComponent<DestroyObjectAfterElapsedTime>();
		d.Start();
		EnemySkewer skewer 				= go.GetComponent<EnemySkewer>();
		skewer.direction 				= direction;
		skewer.speed 					= speed;
		go.transform.position 	= pos;
		skewer.Start();
		return go;
	}
}

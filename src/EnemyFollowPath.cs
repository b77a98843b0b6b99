/*
 * Moves a dot along path over followTime seconds with iTween.PointOnPath while its collider is
 * off. It then restores the collider and returns the dot to EnemyDotAI's default state.
 */
using UnityEngine;

public class EnemyFollowPath : EnemyBehavior {
	public float followTime = 6f;
	[HideInInspector]
	public Vector3[] path;
	
	private float currentTime;
	
	private EnemyDotAI ai;
	
	Transform _dotTransform;
	
	void Awake() {
		_dotTransform = gameObject.transform;
	}
	
	// Use this for initialization
	public override void Start () {
		currentTime = 0;
		if(ai == null){
			ai = gameObject.GetComponent<EnemyDotAI>();
		}
	}
	
	void OnEnable(){
		gameObject.collider.enabled = false;
		currentTime = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		// time is taken before the increment, so with followTime 6 the handoff happens on the
		// first frame after currentTime has passed 6.
		float time = currentTime / followTime;
		currentTime += TimeManager.deltaTime;
		
		if(time > 1.0f){
			gameObject.collider.enabled = true;
			ai.ChangeToState(string.Empty);
		}else{
			Vector3 pos = iTween.PointOnPath(path, time);
			_dotTransform.position 	= pos;
		}
	}
}

using UnityEngine;

public class EnemyMoveToPoint : EnemyBehavior {
	public float timeToPoint = 1f;

	// Use this for initialization
	public override void Start () {
	}
	
	[HideInInspector]
	public Vector3 targetPoint;
	[HideInInspector]
	public Vector3 startingPoint;
	
	private float currentTime;
	
	public float waitTimeAtPoint = 1f;
	private float currentWaitTime;
	
	void OnEnable(){
		currentWaitTime = waitTimeAtPoint;
		gameObject.collider.enabled = false;
		currentTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves the dot to a point over timeToPoint, waits there, then returns it to default
		// behaviour.
		float time = currentTime / timeToPoint;
		
		// Past the end the dot is held on the target point.
		if(time > 1.0f){
			//this time is clamped
			time = 1.0f;
			gameObject.transform.position = targetPoint;
			
			currentWaitTime -= TimeManager.deltaTime;
			
			if(currentWaitTime <= 0f){
				gameObject.collider.enabled = true;
				gameObject.GetComponent<EnemyDotAI>().ChangeToState(string.Empty);
			}
		}
		else {
			Vector3 pos = Vector3.Lerp(startingPoint, targetPoint, time);
			
			gameObject.transform.position = pos;
		}
		
		currentTime += TimeManager.deltaTime;
	}
}

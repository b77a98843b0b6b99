using UnityEngine;

public class TurretShotEnemy : EnemyBehavior {
	/// <summary>
	/// Flies straight along direction at speed for timeOut seconds, then returns the dot to default
	/// behaviour. Set the fields before switching to this state; the timer starts on enable.
	/// </summary>
	[HideInInspector]
	public Vector3 direction = Vector3.right;
	public float speed = 2f;
	public float timeOut = 7f;

	private float timeLeft;

	private EnemyDotAI ai;

	Transform _dotTransform;

	void Awake() {
		_dotTransform = gameObject.transform;
	}

	// Use this for initialization
	public override void Start () {
		if(ai == null){
			ai = gameObject.GetComponent<EnemyDotAI>();
		}
	}

	void OnEnable(){
		timeLeft = timeOut;
	}

	// Update is called once per frame
	void Update () {
		Vector3 heading = direction;
		heading.z = 0f;
		heading.Normalize();
		_dotTransform.position += heading * speed * TimeManager.deltaTime;

		timeLeft -= TimeManager.deltaTime;
		if(timeLeft <= 0f){
			if(ai == null){
				ai = gameObject.GetComponent<EnemyDotAI>();
			}
			ai.ChangeToState(string.Empty);
		}
	}
}

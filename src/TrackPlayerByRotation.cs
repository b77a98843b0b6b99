/*
 * Turns this object about the z axis toward the player at up to trackingSpeed degrees per second,
 * optionally clamped to an arc around centerAngle, using scaled or real time.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Track Player By Rotation")]
public class TrackPlayerByRotation : MonoBehaviour {
	
	public float trackingSpeed = 20;
	
	public bool limitTracking;
	public int centerAngle;
	public int angleSpread;
	public bool ignoreTimeScale;
	
	private GameObject _player;
	private IndependentTimeScale _timeScaler;
	
	// Use this for initialization
	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player");
		
		if(ignoreTimeScale) {
			_timeScaler = gameObject.GetComponent<IndependentTimeScale>();
			if(_timeScaler == null) {
				_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// generate line
		Vector3 v = gameObject.transform.position;
		Vector3 p = _player.transform.position;
		Vector3 relativePos = p-v;
		
		float angle = Mathf.Atan2(relativePos.y, relativePos.x)*Mathf.Rad2Deg;
		// Atan2 yields -180 to 180 degrees; this maps the angle into 0 to 360.
		if(angle < 0) {
			for(; angle < 0; angle += 360f);
		}
		
		if(limitTracking) {
			float angleDelta = Mathf.DeltaAngle(centerAngle, angle);
			// Example: centerAngle 90 and angleSpread 60 allow 60 to 120; a player at 150 is 60
			// degrees off, so the angle becomes 120.
			if(Mathf.Abs(angleDelta) > angleSpread/2) {
				angle = centerAngle + (angleSpread/2)*Mathf.Sign(angleDelta);
			}
		}
	
		Quaternion targetRot = Quaternion.AngleAxis(angle, new Vector3(0,0,1));
		
		float deltaTime = TimeManager.deltaTime;
		
		if(ignoreTimeScale) {
			deltaTime = _timeScaler.realTimeDelta;	
		}
		
		gameObject.transform.rotation = Quaternion.RotateTowards(
			gameObject.transform.rotation, 
			targetRot, 
			trackingSpeed * deltaTime);
		
		// Draws a 3-unit ray along the rotated local x axis in the scene view for debugging.
		Debug.DrawRay(gameObject.transform.position, gameObject.transform.rotation * new Vector3(3,0,0));
	}
}

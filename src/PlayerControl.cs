/*
 * Moves the player from device tilt, or toward the mouse in the Windows editor, keeps it inside
 * the WorldBoundary, and runs the crash, revival and death sequence. While the player is alive,
 * Update counts down invincibility, turns tilt into movement through the calibration rotation from
 * BuildCalibration, then clamps the player to the bounds. While crashing, it either steers and
 * bounces the spinning player toward a RevivalTarget or just counts down to KillPlayer.
 * CrashAndBurn starts a crash, Revive ends it with invincibility, and KillPlayer ends the game
 * through GameFlowControl. lastHeading is shared by movement, bouncing, crash steering and
 * PlayerAnimControl.
 */
using UnityEngine;
using Fabric;

public class PlayerControl : MonoBehaviour
{
	public float playerSpeed =  40.0f;
	public float crashSpeed = 10.0f;

	public float playerRadius = 1.0f;
	public float tiltDeadZone = 0.05f;

	public GameObject playeDeathPrefab;
	public GameObject smokePrefab;
	public GameObject tiltTargetReticlePrefab;
	public GameObject endGameTargetPrefab;
	
	public float gravityWellRadius = 0.4f;
	public float sonarPingTriggerTime = 2.0f;

	public float coastingFriction = 0.98f;

	public int totalWits;

	public float gravityPullStrength = 5.0f;

	public float invincibleTime = 2.0f;

	public float crashSteeringControl = 0.2f;

	public bool revivalEnabled = true;
	public float crashTime;

	public bool waitingOnCountDown = false;

	/// <summary>
	/// Fabric event posted each time a crashing player bounces off a boundary.
	/// </summary>
	public string crashHitEventName = string.Empty;

	[HideInInspector]
	public bool isInDeadZone = false;
	[HideInInspector]
	public PlayerState playerState = PlayerState.Active;
	[HideInInspector]
	public float currentDesiredRotation;
	[HideInInspector]
	public float crashTimeLeft;
	float invincibleTimeLeft;
	private float crashingRotation;

	/// <summary>
	/// Count of successful revives. It shortens later crash times through GetCrashTime, and from
	/// one upward it makes the target show its 30 percent zone.
	/// </summary>
	private int _revives = 0;

	/// <summary>
	/// Set to playerSpeed times the tilt direction while flying, and held at the current crash
	/// speed while crashing.
	/// </summary>
	[HideInInspector]
	public Vector3 lastHeading;

	private WorldBoundary boundary;
	private GameObject smoke;

	private Vector3 _planeAxisX;
	private Vector3 _planeAxisY;
	/// <summary>
	/// Calibration rotation that each accelerometer reading is multiplied by; it is rebuilt in
	/// Start and on the "recalibrate" message.
	/// </summary>
	private Quaternion _axis;

	private Vector3 _lastPosition;

	private bool crouched = false;

	private float currentCrashSpeed;
	private RevivalTarget _endGameTarget;

	public bool Crouched
	{
		get {
			return crouched;
		}
	}

	// Use this for initialization
	void Start ()
	{
		_revives = 0;
		crouched = false;
		playerState = PlayerState.Active;
		boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		BuildCalibration();
	}
	
	void OnEnable()
	{
		Messenger.AddListener("recalibrate", BuildCalibration);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("recalibrate", BuildCalibration);
	}

	void OnDestroy() {
		// Tells listeners that the player object is gone.
		Messenger.Invoke("RemovedPlayer");
	}

	public void BuildCalibration() {

		Vector3 resting = GetCalibrationAxis();

		// The resting vector and the fixed -z axis are built as quaternions with w = 0, and their
		// product is kept as the rotation that the tilt code multiplies readings by.
		Quaternion calibrate = new Quaternion(-resting.x, -resting.y, -resting.z, 0);
		
		Quaternion orig = new Quaternion(0,0,-1,0);

		Quaternion _axisCalc = calibrate * orig;

		 _axis = _axisCalc;
		
		Vector3 planeAxisX = new Vector3(1, 0, 0);
		Vector3 planeAxisY = new Vector3(0, 1, 0);
		
		_planeAxisX = planeAxisX;
		_planeAxisY = planeAxisY;
	}

	


	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(gameObject.transform.position, playerRadius);

		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(gameObject.transform.position, gravityWellRadius);
	}


	void Update ()
	{
		// Countdown and pause both return before UpdateControls, so crouched keeps its last value
		// while either one is active.
		if(waitingOnCountDown)
			return;

		if(TimeManager.isPaused)
			return;


		if(IsAlive())
		{

			if(playerState == PlayerState.Invincible)
			{
				invincibleTimeLeft-=TimeManager.deltaTime;
				// Invincibility ends once the timer drops below zero; only Active players count as
				// killable.
				if(invincibleTimeLeft<0)
				{
					playerState = PlayerState.Active;
				}
			}

			UpdateTiltMovement();

			CapMovement();
		}
		else if(playerState == PlayerState.Crashing)
		{
			// This is the same test CrashAndBurn used to choose the revival branch. With revival
			// off or a boss alive, the crash is only a countdown to KillPlayer.
			if(revivalEnabled && BossSpawnHandler.BOSS_COUNT == 0) {
				UpdateCrashingMovement();
				
				BounceMovement();
			}
			else {
				crashTimeLeft -= Time.deltaTime;
				if(crashTimeLeft <= 0.0f) {
					KillPlayer();
				}
			}
		}
		
		UpdateControls();

	}

	public bool IsAlive() {
		return playerState == PlayerState.Active || playerState == PlayerState.Invincible;
	}

	public bool IsKillable() {
		return playerState == PlayerState.Active;
	}

	void UpdateControls() {
		if(Input.touchCount >= 1) {
			crouched = true;
		} else {
			crouched = false;
		}
	}

	void CapMovement()
	{
		Vector3 lastPos = gameObject.transform.position;
		
		// Each check keeps the player's circle of playerRadius inside the bounds. Example: with
		// Left at -10 and a radius of 1, an x of -9.5 moves to -9.
		if(lastPos.x - playerRadius < boundary.Left)
		{
			lastPos.x = boundary.Left + playerRadius;
		}
		
		if(lastPos.x + playerRadius > boundary.Right)
		{
			lastPos.x = boundary.Right - playerRadius;
		}
		
		if(lastPos.y + playerRadius > boundary.Top)
		{
			lastPos.y = boundary.Top - playerRadius;
		}
		
		if(lastPos.y - playerRadius < boundary.Bottom)
		{
			lastPos.y = boundary.Bottom + playerRadius;
		}
		
		gameObject.transform.position = lastPos;
	}

	void BounceMovement()
	{
		Vector3 lastPos = gameObject.transform.position;
		
		Vector3 multiplier = Vector3.one;
		float radius = playerRadius;
		
		bool bounce = false;
		// Unlike CapMovement, each wall hit here also flips that component of the heading, so the
		// crashing player bounces back.
		if(lastPos.x - radius < boundary.Left)
		{
			bounce = true;
			multiplier.x = -1;
			
			lastPos.x = boundary.Left + radius;
		}
		
		if(lastPos.x + radius > boundary.Right)
		{
			bounce = true;
			multiplier.x = -1;
			
			lastPos.x = boundary.Right - radius;
		}
		
		if(lastPos.y + radius > boundary.Top)
		{
			bounce = true;
			multiplier.y = -1;
			
			lastPos.y = boundary.Top - radius;
		}
		
		if(lastPos.y - radius < boundary.Bottom)
		{
			bounce = true;
			multiplier.y = -1;
			
			lastPos.y = boundary.Bottom + radius;
		}
		
		if(bounce)
		{
			float mag = lastHeading.magnitude;
			lastHeading.x *= multiplier.x;
			lastHeading.y *= multiplier.y;
			lastHeading.z = 0;
			
			lastHeading.Normalize();
			
			// Reflecting a zero heading leaves it zero after Normalize, so a random planar
			// direction is picked instead; the old magnitude is then restored.
			if(lastHeading.sqrMagnitude <= float.Epsilon)
			{
				lastHeading = Random.onUnitSphere;
				
				lastHeading.z = 0;
				
				lastHeading.Normalize();
			}
			
			lastHeading *= mag;
			
			gameObject.transform.position = lastPos;

			EventManager.Instance.PostEvent(crashHitEventName, EventAction.PlaySound, this.gameObject);
		}
	}
	
	private void UpdateTiltMovement()
	{
		Vector3 acceleration = Input.acceleration;
		
		// Swaps the accelerometer axes (x becomes -y, y becomes x) before the calibration rotation
		// is applied.
		acceleration.x = -Input.acceleration.y;
		acceleration.y = Input.acceleration.x;
		
		Quaternion accelNorm = new Quaternion(acceleration.x, acceleration.y, acceleration.z, 0.0f);
		
		Quaternion adjustedQuad = accelNorm * (_axis);
		
		Vector3 resultVec = new Vector3( adjustedQuad.x, adjustedQuad.y, adjustedQuad.z );
		
		Vector3 planeNormal = new Vector3(0,0,-1);
		
		// Removes the component along the plane normal (0,0,-1), leaving only the x and y parts.
		resultVec = resultVec - planeNormal * Vector3.Dot(resultVec, planeNormal);
		
		resultVec.x = Vector3.Dot(_planeAxisX, resultVec);
		resultVec.y = Vector3.Dot(_planeAxisY, resultVec);
		resultVec.z = 0;
		
		Vector3 rotatedVec = new Vector3(0,0,0);;
		// Turns the vector 90 degrees in the plane: (x, y) becomes (-y, x).
		rotatedVec.x = -resultVec.y;
		rotatedVec.y = resultVec.x;
		rotatedVec.z = 0;

		float xMod = 1.0f;
		float yMod = 1.0f;

		float sensitivity = TiltSensitivitySetting.GetTiltSetting();
		// TiltSensitivitySetting scales each axis separately; with a setting of 0, both factors
		// stay 1.
		xMod = xMod + TiltSensitivitySetting.xAdjust * sensitivity;
		yMod = yMod + TiltSensitivitySetting.yAdjust * sensitivity;
		rotatedVec.x *= xMod;
		rotatedVec.y *= yMod;

		acceleration = rotatedVec;

		// This is the step for this frame, and only half of it is applied to the position below.
		acceleration = (acceleration * playerSpeed) * TimeManager.deltaTime;

		


		// In the Windows editor the mouse replaces tilt, and the player heads toward the cursor at
		// full playerSpeed.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			acceleration = (mousePos - gameObject.transform.position);
			acceleration.z = 0;
			acceleration.Normalize();

			Vector3 rotatedVector = acceleration;

			rotatedVec = rotatedVector;

			acceleration = (acceleration * playerSpeed) * TimeManager.deltaTime;
		}

		// lastHeading is not multiplied by deltaTime, unlike the step applied to the position.
		lastHeading = rotatedVec * playerSpeed;
		lastHeading.z = 0;
		
		Vector3 oldPosition = gameObject.transform.position;
		
		Vector3 newPosition = oldPosition;
		
		newPosition += (acceleration * 0.5f);
		
		newPosition.z = 0;
		
		Vector3 previousPosition = gameObject.transform.position;
		
		gameObject.transform.position = newPosition;
		
		Vector3 diff = newPosition - previousPosition;
		
		AdjustRotation(diff);
	}
	
	private void AdjustRotation(Vector3 diff)
	{
		// Very small moves leave the rotation alone and set isInDeadZone. Otherwise the player
		// turns 20 percent of the way toward its movement angle each frame.
		if(!InTiltDeadZone(diff, tiltDeadZone))
		{
			isInDeadZone = false;
			currentDesiredRotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
			
			Quaternion targetRotation = Quaternion.AngleAxis(currentDesiredRotation, new Vector3(0, 0, 1));
			
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, targetRotation, 0.2f);
		}
		else
		{
			isInDeadZone = true;
		}
	}
	
	private void UpdateCrashingMovement()
	{
		Vector3 thrustAccel = GetSteeringVector();

		// Steering changes only the direction: the heading is renormalized and rescaled to the
		// current crash speed, which is recomputed afterwards for the next frame.
		float mag = currentCrashSpeed;
		lastHeading += (thrustAccel * crashSteeringControl);
		lastHeading.Normalize();
		lastHeading *= mag;

		// Speed falls linearly from crashSpeed to 0 over the crash. Example: a crashSpeed of 10
		// with half the crash time left gives 5.
		currentCrashSpeed = Mathf.Lerp(crashSpeed, 0.0f,  1.0f - (crashTimeLeft/GetCrashTime()));

		gameObject.transform.position += (lastHeading * TimeManager.deltaTime * 0.5f);
		
		// Spins one full turn per second of TimeManager time, starting from the heading angle set
		// in CrashAndBurn.
		crashingRotation += 360 * TimeManager.deltaTime;
		Quaternion targetRotation = Quaternion.AngleAxis(crashingRotation, Vector3.forward);
		gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, targetRotation, 0.5f);
		
		crashTimeLeft -= TimeManager.deltaTime;
		
		// When the crash time runs out, landing on the target's bullseye revives the player;
		// landing anywhere else adds a bonus and kills the player. The award is unlocked only when
		// AddBonus succeeds and the 30 percent bullseye is hit.
		if(crashTimeLeft <= 0.0f)
		{
			if(_endGameTarget.HitBullseye(this.gameObject))
			{
				EventManager.Instance.PostEvent("common/player/hit_bullseye_revive", EventAction.PlaySound, this.gameObject);

				_endGameTarget.ShowReviveSequence();
				Revive();
			}
			else
			{
				EventManager.Instance.PostEvent("common/player/hit_target_bonus", EventAction.PlaySound, this.gameObject);

				
				if(_endGameTarget.AddBonus(this.gameObject))
				{
					if(_endGameTarget.Hit30PercentBullseye(this.gameObject)) {
						AwardListener.UnlockAward(30);
					}
				}

				_endGameTarget.ShowBonusSequence();
				KillPlayer();
			}
		}
	}

	private void KillPlayer () {

		Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(0.1f, 0.5f);
		Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);
		
		GameObject death = GameObject.Instantiate(playeDeathPrefab) as GameObject;
		death.transform.position = gameObject.transform.position;

		
		// Deactivating the object runs OnDisable, which removes the recalibrate listener.
		gameObject.SetActive(false);
		
		if(smoke != null)
			GameObject.Destroy(smoke);
		
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().EndGame();

		Messenger.Invoke("PlayerDied");
	}

	/// <summary>
	/// Uses the same tilt conversion as UpdateTiltMovement, but without sensitivity scaling or the
	/// editor mouse override; the result is only used to steer during a crash.
	/// </summary>
	private Vector3 GetSteeringVector() {
		
		Vector3 acceleration = Input.acceleration;
		
		acceleration.x = -Input.acceleration.y;
		acceleration.y = Input.acceleration.x;
		
		Quaternion accelNorm = new Quaternion(acceleration.x, acceleration.y, acceleration.z, 0.0f);
		
		Quaternion adjustedQuad = accelNorm * (_axis);
		
		Vector3 resultVec = new Vector3( adjustedQuad.x, adjustedQuad.y, adjustedQuad.z );
		
		Vector3 planeNormal = new Vector3(0,0,-1);
		
		resultVec = resultVec - planeNormal * Vector3.Dot(resultVec, planeNormal);
		
		resultVec.x = Vector3.Dot(_planeAxisX, resultVec);
		resultVec.y = Vector3.Dot(_planeAxisY, resultVec);
		resultVec.z = 0;
		
		Vector3 rotatedVec = new Vector3(0,0,0);;
		rotatedVec.x = -resultVec.y;
		rotatedVec.y = resultVec.x;
		rotatedVec.z = 0;
		
		acceleration = (rotatedVec * playerSpeed) * TimeManager.deltaTime;
		
		return acceleration;
	}

	void UpdateCoasting() {
		gameObject.transform.position += (lastHeading * TimeManager.deltaTime * 0.5f);
		AdjustRotation(lastHeading);
		
		lastHeading *= TimeManager.instance.GetGeometricScalar(coastingFriction);
	}

	public void CrashAndBurn() {

		EventManager.Instance.PostEvent("common/player/hit_enemy", EventAction.PlaySound, this.gameObject);
		Messenger.Invoke("PlayerCrashedAndBurned");


		// Maces and brimstones are cleared on every crash, whichever branch follows.
		MaceWeapon.CleanUpAllMaces();
		BrimstoneRoller.CleanUpAllBrimstones();

		// In the revival branch, the player spins and drifts for GetCrashTime seconds while a
		// RevivalTarget is placed at a random point in the bounds. UpdateCrashingMovement decides
		// the outcome.
		if(revivalEnabled && BossSpawnHandler.BOSS_COUNT == 0) {
			playerState = PlayerState.Crashing;
			crashTimeLeft = GetCrashTime();
			
			crashingRotation = Mathf.Atan2(lastHeading.y, lastHeading.x) * Mathf.Rad2Deg;
			smoke = GameObject.Instantiate(smokePrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
			smoke.transform.parent = gameObject.transform;
			
			FreezeFrameScript.FreezeGame(1.0f);
			
			Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);

			currentCrashSpeed = crashSpeed;
			
			GameObject reticle = GameObject.Instantiate(tiltTargetReticlePrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
			
			GameObject endGame = GameObject.Instantiate(endGameTargetPrefab, boundary.GetRandomPositionInBoundary(), Quaternion.identity) as GameObject;
			_endGameTarget = endGame.GetComponent<RevivalTarget>();

			// After at least one revive, the target also shows its 30 percent zone.
			if(_revives >= 1) {
				_endGameTarget.Show30Percent();
			}

			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerCrash();
			


			SocialGamingManager.logEvent("die_to_dots",false);
		} else {
			// Without revival, the crash is only a countdown in Update before KillPlayer: 1 second
			// with a boss alive and 0.3 seconds otherwise.
			Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);

			crashTimeLeft = 1.0f;
			playerState = PlayerState.Crashing;
			FreezeFrameScript.FreezeGame(1.0f);
			
			if(BossSpawnHandler.BOSS_COUNT > 0) {
				SocialGamingManager.logEvent("die_to_boss",false);
			} else {

				crashTimeLeft = 0.3f;

				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerCrash();

				SocialGamingManager.logEvent("die_to_dots",false);
			}
		}
	}

	private float GetCrashTime() {

		// The revive count divides the crash time, with 0 treated as 1. Example: a crashTime of 4
		// gives 4, 4, 2 and about 1.33 seconds for 0 to 3 revives.
		float rev = _revives;

		if(rev == 0) {
			rev = 1.0f;
		}

		return (crashTime / rev);
	}

	public void Revive () {
		
		Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);
		Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(0.1f, 0.5f);
		
		FreezeFrameScript.FreezeGame(2.4f);
		
		// The state is set first because MakeInvincible only acts on a living player, and a
		// crashing player does not count as alive.
		playerState = PlayerState.Invincible;
		MakeInvincible(invincibleTime);
		
		Object.Destroy(smoke);
		
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerRevive();
		
		_revives++;
		Messenger.Invoke("PlayerRevived");


	}
	
	public void MakeInvincible(float time)
	{
		// Calls made on a crashing or dead player are ignored.
		if(IsAlive())
		{
			playerState = PlayerState.Invincible;
			invincibleTimeLeft = time;
		}
	}
	
	public static bool InTiltDeadZone(Vector3 diff, float deadZone)
	{
		// Compares the squared length scaled by 1000. Example: with a deadZone of 0.05, a step of
		// 0.007 gives 0.049 and counts as dead, while 0.008 gives 0.064 and does not.
		return diff.sqrMagnitude*1000 <= deadZone;
	}
	
	public static Vector3 GetCalibrationAxis()
	{
		 // Picks the resting vector from the "positionPreference" setting. "custom" reads the
		 // stored components, using the regular values as defaults, and any unknown value yields
		 // Vector3.zero.
		 string axis = PlayerPrefs.GetString("positionPreference", "regular");

		Vector3 resting = Vector3.zero;

		switch(axis)
		{
			case "regular":
				resting = new Vector3(-0.63f, 0.00f, 0.92f);
				break;
			case "topdown":
				resting = new Vector3(-0.05f, 0.00f, 1.12f);
				break;
			case "custom":
				float x = PlayerPrefs.GetFloat("customX", -0.63f);
				float y = PlayerPrefs.GetFloat("customY", 0.00f);
				float z = PlayerPrefs.GetFloat("customZ", 0.92f);

				resting = new Vector3(x,y,z);
				break;
		}

		return resting;
	}
}

/*
 * Drives an enemy dot's default behaviour. After an inactive appearance delay the dot moves along
 * direction and steers toward the player, or drifts slowly while turning at a random rate when any
 * AtomicShield is active. It gains speed near the player and bounces off the world boundary. Other
 * EnemyBehavior components on the same object take over through ChangeToState, which sets state to
 * CustomBehavior so Update skips forward motion and steering. Pooled dots come from CreateEnemyDot
 * or CreateEnemyDotWithPhysics, which call SafeStart to reset per-life fields, register with the
 * CollisionResolver and scale speed, aggro and turning by difficulty. ReleaseEnemyDot returns them
 * to the pool.
 */
using UnityEngine;

public class EnemyDotAI : MonoBehaviour
{
	public int 	health 							= 1;
	
	public bool alignWithHeading;
	public Vector3 direction 					= Vector3.right;
	public float speed 							= 3;
	public float enemyRadius 					= 1;
	public float aggroRadius 					= 3;
	public float turnSpeed 						= 0.3f;
	[HideInInspector]
	public float deathZOffset 					= 0.0f;
	/// <summary>
	/// Counts down from timeTilActive. While state is Inactive and this is still positive, the dot
	/// neither moves nor steers.
	/// </summary>
	private float timeLeftTilActive;
	public float timeTilActive					= 2f;
	
	[HideInInspector]
	public bool disableBounceMovement			= false;
	public bool skipCollisionResolution			= false;
	
	
	public float aggroIncreaseFromBounce 		= 0.1f;
	public float speedIncreaseFromBounce 		= 0.1f;
	public float turnSpeedIncreaseFromBounce 	= 0.01f;
	public float tiltDeadZone 					= 0.2f;
	
	[HideInInspector]
	public WorldBoundary boundary;
	[HideInInspector]
	public CollisionResolver collisionManager;
	
	[HideInInspector]
	public string deathPrefabName 				= "DotDeath";
	
	[HideInInspector]
	public Vector3 deathDirection;
	
	//defaults to the bouncy mode
	public EnemyState state 					= EnemyState.DefaultState;
	
	[HideInInspector]
	public string targetStateAfterBounceAppear	= string.Empty;
	
	/// <summary>
	/// Extra speed gained while the player is inside the aggro radius. It decays every frame in
	/// Update.
	/// </summary>
	private float speedBonus 					= 0f;
	
	private GameObject target;
	private PlayerControl playerInfo;
    
    /// <summary>
    /// currentSpeed, currentAggroRadius and currentTurnSpeed are the base values plus difficulty
    /// increments, as computed by SetDifficulty.
    /// </summary>
    public float currentSpeed 					= 0f;
    
    private float currentAggroRadius 			= 0f;
    private float currentTurnSpeed 				= 0f;
	
	public float minconfusedTurnFactor 			= 1f;
	public float maxConfusedTurnFactor 			= 200f;
	
	public float confusedSpeed 					= 0.4f;
	
	/// <summary>
	/// Last name passed to ChangeToState; an empty string means the default state.
	/// </summary>
	string currentStateName 					= string.Empty;
	
	private GoTween _appearanceTween;
	
	/// <summary>
	/// Degrees per second of turning while a shield is active. The magnitude and sign are chosen
	/// once in Start.
	/// </summary>
	private float _confusedTurnFactor;
	
	Transform _dotTransform;
	Transform _targetTransform;
	
	private Vector2 _tempVec;
	private Vector3 _scratchSteerVec;
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(gameObject.transform.position, enemyRadius);
		
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(gameObject.transform.position, aggroRadius);
	}

	void Awake() {
		_dotTransform = gameObject.transform;
	}
	
	void Start()
	{
		health 					= 1;
		
		// The float Range includes both ends. The int Range(0,2) returns 0 or 1, so the turn
		// direction is reversed half the time.
		_confusedTurnFactor = UnityEngine.Random.Range(minconfusedTurnFactor, maxConfusedTurnFactor);
		if (UnityEngine.Random.Range(0,2) == 1) {
			_confusedTurnFactor *= -1;
		}
		
		if (state == EnemyState.DefaultState) {
			timeLeftTilActive = timeTilActive;
			ChangeToState( "Inactive" );	
		}

		// The player and the worldBounds objects must exist with these tags, or the following
		// lines throw.
		target 					= GameObject.FindGameObjectWithTag("Player");
		_targetTransform		= target.transform;
		playerInfo 				= target.GetComponent<PlayerControl>();
		boundary 				= GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		direction = (_targetTransform.position - _dotTransform.position).normalized;
		// A normalized vector is near length 0 only when it is zero, meaning the dot spawned on
		// the player.
		if (direction.sqrMagnitude < 0.5f) {
			direction = Vector3.right;
		}
		
		if(gameObject.collider.enabled)
		{
			Physics.IgnoreCollision(gameObject.collider, playerInfo.gameObject.collider);
		}
		// A dot instantiated outside the pool (a turret's shot) was never set up by CreateEnemyDot.
		if (collisionManager == null) SafeStart();
	}

    void OnEnable()
    {
		
	}
	
	/// <summary>
	/// Builds the appearance tween once and keeps it after completion (autoRemoveOnComplete false),
	/// so BounceAppear can rewind and replay it on every reuse. It scales the transform to one over
	/// timeTilActive with an elastic ease.
	/// </summary>
	private void SetupBounceAnim() {
		if ( _appearanceTween == null )
		{
			ScaleTweenProperty prop = new ScaleTweenProperty( Vector3.one );
			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty( prop );
			prop.setEaseType( GoEaseType.ElasticOut );
			_appearanceTween = new GoTween( _dotTransform, timeTilActive, config );
			_appearanceTween.autoRemoveOnComplete = false;
		}
	}
	
	/// <summary>
	/// Resets everything a pooled dot carries between lives. SetDifficulty runs last and overwrites
	/// the speed, turn and aggro values copied at the top.
	/// </summary>
	void SafeStart()
    {
		currentSpeed 				= speed;
		
		currentTurnSpeed			= turnSpeed;
		currentAggroRadius 			= aggroRadius;
		
		if ( _appearanceTween == null ) {
			SetupBounceAnim();
		}
		
		Go.addTween( _appearanceTween );
		
		targetStateAfterBounceAppear = string.Empty;
		deathPrefabName 			= "DotDeath";
		deathZOffset				= 0;
		
		health 						= 1;
		
		skipCollisionResolution		= false;
	
		if (state == EnemyState.DefaultState) {
			timeLeftTilActive = timeTilActive;
			ChangeToState( "Inactive" );
		}
		
		// Restores full size; BounceAppear sets the scale to zero before replaying the tween.
		_dotTransform.localScale = Vector3.one;
		
		if (collisionManager == null) {
			collisionManager = CollisionResolver.Instance;
		}
		collisionManager.AddEnemy(this);
		
		// target is set only in Start. On a dot whose Start has not run yet this block is skipped,
		// and Start later ignores the player collision and aims at the player itself.
		if (target != null) {
			if(gameObject.collider.enabled && playerInfo.gameObject.collider.enabled)
			{
				Physics.IgnoreCollision(gameObject.collider, playerInfo.gameObject.collider);
			}
			direction = (_targetTransform.position - _dotTransform.position).normalized;
			// A normalized vector has length 1 or, for a zero input, 0. The 0.5 threshold
			// separates the two cases.
			if (direction.sqrMagnitude < 0.5f) {
				direction = Vector3.right;
			}
		}
		
		//need to zero out velocity and angularvelocity if the rigidbody isn't null, or if its not set to kinematic
		if(gameObject.rigidbody != null){
			if(gameObject.rigidbody.isKinematic == false) {
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
			}
			//need to set is kinematic to true when we are done
			gameObject.rigidbody.isKinematic = true;
		}
		
		SetDifficulty();
	}
	
	/// <summary>
	/// Requires a prior SafeStart, which creates _appearanceTween.
	/// </summary>
	public void BounceAppear() {
		_dotTransform.localScale = Vector3.zero;
		_appearanceTween.rewind();
		_appearanceTween.play();
	}
	
	void Update ()
	{
		timeLeftTilActive -= TimeManager.deltaTime;
		
		// With a queued targetStateAfterBounceAppear the dot switches to that behaviour. Otherwise
		// state is set directly, leaving currentStateName unchanged.
		if ( timeLeftTilActive < 0 && state == EnemyState.Inactive ) {
			if(targetStateAfterBounceAppear != string.Empty) {
				ChangeToState(targetStateAfterBounceAppear);
			}
			else {
				state = EnemyState.DefaultState;
			}
		}
		
		if ( state == EnemyState.Inactive ) {
			return;
		}
		
		if(state == EnemyState.DefaultState) {
			Vector3 origPos = _dotTransform.position;
			if(AtomicShield.SHIELD_COUNT > 0) {
				_dotTransform.position += direction * confusedSpeed * TimeManager.deltaTime;
			}
			else {
				_dotTransform.position += direction * (currentSpeed + speedBonus) * TimeManager.deltaTime;
			}
	
			if (alignWithHeading) {
				Vector3 newPos = _dotTransform.position;
				Vector3 velocity = newPos - origPos;
				// Eases the rotation 20% per frame toward the actual movement of this frame. It
				// also stretches child 0 by currentSpeed/2 (speed 3 gives an x-scale of 2.5), so
				// the dot needs at least one child.
				if (!PlayerControl.InTiltDeadZone(velocity, tiltDeadZone)) {
					Quaternion _dotRotation = Quaternion.AngleAxis(Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg, new Vector3(0, 0, 1));
					_dotTransform.localRotation = Quaternion.Slerp(_dotTransform.localRotation, _dotRotation, 0.2f);
					Transform childAnim = _dotTransform.GetChild(0);
					childAnim.localScale = new Vector3(1 + currentSpeed / 2, 1, 1);
				}
			}
			
			UpdateAggro();
		}
		
		// Reached in the default and custom states, since Inactive returned above, so custom
		// behaviours are boundary-clamped too unless disableBounceMovement is set.
		if(!disableBounceMovement) {
			BounceMovement();
		}
		speedBonus *= TimeManager.instance.GetGeometricScalar(0.96f);
		
		GetConfused();
	}
	
	void GetConfused() {
		// Runs only in DefaultState or CustomBehavior. While a shield is active and no boss
		// exists, any custom behaviour except CatapultedEnemy is dropped back to the default
		// state.
		if(AtomicShield.SHIELD_COUNT > 0 && state != EnemyState.DefaultState && currentStateName != "CatapultedEnemy" && BossSpawnHandler.BOSS_COUNT == 0) {
			//I want to stay in bumper state
			ChangeToState( string.Empty );
		}
	}
	
	/// <summary>
	/// The same name twice is a no-op. A behaviour name must match an EnemyBehavior component on
	/// this object, because the result of GetComponent is used without a null check. "Inactive" and
	/// the empty name both disable all behaviours and turn off gravity.
	/// </summary>
	public void ChangeToState(string stateName) {
		if(currentStateName == stateName) {
			return;
		}
		
		if(stateName != string.Empty && stateName != "Inactive") {
			// SendMessage reaches every behaviour, including the one being selected, so disabling
			// must come before the chosen one is enabled.
			gameObject.SendMessage("EnableEnemyBehaviors", false, SendMessageOptions.DontRequireReceiver);
			state = EnemyState.CustomBehavior;
			EnemyBehavior behavior = gameObject.GetComponent(stateName) as EnemyBehavior;
			behavior.enabled = true;
		}
		else if(stateName == "Inactive") {
			state = EnemyState.Inactive;
			gameObject.SendMessage("EnableEnemyBehaviors", false);
			
			if(gameObject.rigidbody != null){
				gameObject.rigidbody.useGravity = false;
			}
		}
		else {
			state = EnemyState.DefaultState;
			gameObject.SendMessage("EnableEnemyBehaviors", false);
			
			if(gameObject.rigidbody != null){
				gameObject.rigidbody.useGravity = false;
			}
		} 
		currentStateName = stateName;
	}
	
	/// <summary>
	/// Inside the aggro radius, speedBonus grows by speedIncreaseFromBounce per second (0.1 by
	/// default) against the 0.96 per-frame decay in Update.
	/// </summary>
	void UpdateAggro() {
		bool confused = false;
		if(AtomicShield.SHIELD_COUNT > 0) {
			confused = true;
		}
		//yeah we are in aggro ish mode
		if(!confused) {
			Vector3 dotPosition = _dotTransform.position;
			Vector3 targetPosition = _targetTransform.position;
			float distSqrd = (dotPosition - targetPosition).sqrMagnitude;
			if(distSqrd < currentAggroRadius * currentAggroRadius) {
				speedBonus += speedIncreaseFromBounce * TimeManager.deltaTime;
			}
		}
		//no matter what were in aggro mode, regardless of confused state or not
		UpdateSteering();
	}
	
	/// <summary>
	/// Blends the heading, scaled by currentSpeed, with a perpendicular scaled by currentTurnSpeed,
	/// then normalizes the result, so faster dots turn less sharply. Example: speed 3, turn 0.3 and
	/// heading (1,0) give a direction along (3, ±0.3), about 5.7 degrees of turn per frame. The
	/// perpendicular is flipped unless IsLeft2D returns 1.
	/// </summary>
	void UpdateSteering() {
		if(AtomicShield.SHIELD_COUNT > 0) {
				Quaternion confuseRot = Quaternion.AngleAxis(_confusedTurnFactor * TimeManager.deltaTime, Vector3.forward);
				direction = confuseRot * direction;
		}
		else {
			Vector3 targetPosition 	= _targetTransform.position;
			Vector3 myPos 			= _dotTransform.position;
			Vector3 myFutureLoc 		= myPos + (direction * currentSpeed);
			
			int isLeft 				= GameUtils.IsLeft2D(targetPosition, myPos, myFutureLoc);
			
			//compute the perpendicular of the heading
			_tempVec.x 				= direction.x;
			_tempVec.y 				= direction.y;
	
			_tempVec 				= Math2D.Perpendicular( _tempVec );
			
			if(isLeft != 1) {
				_tempVec.x 			*= -1;
				_tempVec.y 			*= -1;
			}
	
			_scratchSteerVec.x 		= _tempVec.x * currentTurnSpeed;
			_scratchSteerVec.y 		= _tempVec.y * currentTurnSpeed;
			_scratchSteerVec.z 		= 0;
			
			direction.Set( direction.x * currentSpeed + _scratchSteerVec.x, direction.y * currentSpeed + _scratchSteerVec.y, 0 );
		}
		direction.z 				= 0;
    	direction.Normalize();
	}
	
	/// <summary>
	/// Clamps the dot inside the boundary and reflects its heading on each crossed axis. Example:
	/// radius 1 at x = Right - 0.5 with heading (0.6, 0.8) moves to Right - 1 with heading (-0.6,
	/// 0.8). A corner flips both components.
	/// </summary>
	void BounceMovement() {
		Vector3 pos 				= _dotTransform.position;
		Vector3 scale 				= Vector3.one;
		bool didCollide 			= false;
	
		if (pos.x - enemyRadius < boundary.Left){
			didCollide				= true;
			scale.x 				= -1;
			pos.x 					= boundary.Left + enemyRadius;
		}

		if (pos.x + enemyRadius > boundary.Right) {
			didCollide 				= true;
			scale.x 				= -1;
			pos.x 					= boundary.Right - enemyRadius;
		}	
		
		if (pos.y + enemyRadius > boundary.Top) {
			didCollide				= true;
			scale.y 				= -1;
			pos.y 					= boundary.Top - enemyRadius;
		}

		if (pos.y - enemyRadius < boundary.Bottom) {
			didCollide 				= true;
			scale.y					= -1;
			pos.y 					= boundary.Bottom + enemyRadius;
		}
		
		if (didCollide) {
			direction.x 			*= scale.x;
			direction.y 			*= scale.y;
			direction.z 			= 0.0f;
			direction.Normalize();
	
			// A heading with no XY component normalizes to zero, so a random direction in the
			// plane replaces it.
			if (direction.sqrMagnitude <= float.Epsilon) {
				direction 			= UnityEngine.Random.onUnitSphere;
				direction.z 		= 0;
				direction.Normalize();
			}
			
			_dotTransform.position	= pos;
		}
	}
	
	/// <summary>
	/// Example: speed 3, speedIncreaseFromBounce 0.1 and difficulty 5 give currentSpeed 3.5. Aggro
	/// becomes 3 + 0.1×5 = 3.5 and turn speed 0.3 + 0.01×5 = 0.35.
	/// </summary>
	void SetDifficulty() {
		int currentDifficulty 		= DifficultyCurveHandler.currentDifficulty;
		currentSpeed 				= speed + speedIncreaseFromBounce * currentDifficulty;
		currentAggroRadius 			= aggroRadius + aggroIncreaseFromBounce * currentDifficulty;

		currentTurnSpeed 			= turnSpeed + turnSpeedIncreaseFromBounce * currentDifficulty;
	}
	
	/// <summary>
	/// Returns null once the game is over, so callers must check. Low-graphics devices use the
	/// "_low" pool type. Clearing the state first lets SafeStart find DefaultState and restart the
	/// inactive appearance delay.
	/// </summary>
	public static GameObject CreateEnemyDot(Vector3 startPosition) {
		if ( GameFlowControl.IsGameOver ) {
			return null;
		}
		string pieceToCreate = "EnemyDot";
		if(DeviceInfo.IsLowGraphics) {
			pieceToCreate = "EnemyDot_low";
		}
		GameObject dotPiece 		= ObjectPool.instance.GetObjectForType(pieceToCreate, false);
		dotPiece.transform.position = startPosition;
		EnemyDotAI dotAI 			= dotPiece.GetComponent<EnemyDotAI>();
		dotAI.ChangeToState(string.Empty);
		dotAI.SafeStart();
		
		return dotPiece; 
	}
	
	public static GameObject CreateEnemyDotWithPhysics(Vector3 startPosition) {
		if ( GameFlowControl.IsGameOver ) {
			return null;
		}
		string pieceToCreate = "EnemyDotWithPhysics";
		if(DeviceInfo.IsLowGraphics) {
			pieceToCreate = "EnemyDotWithPhysics_low";
		}
		GameObject dotPiece 		= ObjectPool.instance.GetObjectForType(pieceToCreate, false);
		dotPiece.transform.position = startPosition;
		EnemyDotAI dotAI 			= dotPiece.GetComponent<EnemyDotAI>();
		dotAI.ChangeToState(string.Empty);
		dotAI.SafeStart();
		
		return dotPiece; 		
	}
	
	/// <summary>
	/// An object that is already pooled is ignored, so a repeated release has no effect. The sphere
	/// collider re-enabled here is the one CapturedEnemy switches off, and the appearance tween is
	/// taken out of Go.
	/// </summary>
	public static void ReleaseEnemyDot(GameObject o) {
		if(ObjectPool.instance.ObjectAlreadyPooled(o)){
			return;
		}
		if(o.activeInHierarchy == false) {
			o.SetActive(true);
		}
		EnemyDotAI ai 				= o.GetComponent<EnemyDotAI>();
		ai.disableBounceMovement 	= false;
		ai.ChangeToState(string.Empty);
		Go.removeTween(ai._appearanceTween);
		
		//just in case were using a sphere collider, we need to reset the collider
		SphereCollider sphereCollider = o.GetComponent<SphereCollider>();
		if(sphereCollider != null){
			sphereCollider.enabled = true;
		}
		
		//was previously interupting bounce animation, but causing both bounce animation and 
		//the shrink away and die animation to interfere with each other
		iTween.Stop(o);
		
		ObjectPool.instance.PoolObject( o );
	}	
}

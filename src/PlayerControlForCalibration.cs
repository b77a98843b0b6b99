/*
 * Moves a player object by device tilt inside a calibration boundary; in the Windows editor the
 * mouse steers instead. Start finds the boundary tagged "worldBoundsCalibration" and builds a
 * reference quaternion from the saved position preference. A "recalibrate" message rebuilds it
 * while the component is enabled. Each frame, unless waiting on the countdown, a living player is
 * moved by the tilt, turned toward its actual movement and clamped inside the boundary. Crouching
 * follows whether any finger touches the screen.
 */
using UnityEngine;

public class PlayerControlForCalibration : MonoBehaviour
{
	public bool waitingOnCountDown = false;
	[HideInInspector]
	public bool isInDeadZone = false;
    [HideInInspector]
    public PlayerState playerState = PlayerState.Active;
	public float playerSpeed = 40.0f;
	public float playerRadius = 1.0f;
	/// <summary>
	/// Compared against a thousand times the squared step length; see InTiltDeadZone.
	/// </summary>
	public float tiltDeadZone = 0.05f;
	[HideInInspector] 
	public float currentDesiredRotation = 0.0f;
	[HideInInspector]
	private float crashingRotation = 0.0f; 
	/// <summary>
	/// Passed to TimeManager's geometric scalar to decay lastHeading while coasting.
	/// </summary>
	public float coastingFriction = 0.98f;
	public bool revivalEnabled = true;
	
	private int _revives = 0;
    [HideInInspector]
	public Vector3 lastHeading = Vector3.zero;
	private WorldBoundary boundary;
	private GameObject smoke;

  
    private Vector3 _planeAxisX;
    private Vector3 _planeAxisY;
    private Quaternion _axis;

	private Vector3 _lastPosition = Vector3.zero;
	private bool crouched = false;

	public bool Crouched
	{
		get { return crouched; }
	}
	
	private float currentCrashSpeed = 0.0f;
	
	private RevivalTarget _endGameTarget;
	private IndependentTimeScale _timeScaler;

    void Start()
    {
		// Supplies the real-time delta used for every movement step. Update depends on it, and
		// Unity calls Start before the first Update.
		_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
        
		_revives = 0;
		crouched = false;
        playerState = PlayerState.Active;
        
		boundary = GameObject.FindGameObjectWithTag("worldBoundsCalibration").GetComponent< WorldBoundary >();
        // The plane axes are world X and Y, so all motion stays in the z = 0 plane.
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

	void OnDestroy()
	{	
	}
	
    public void BuildCalibration()
    {
        Vector3 calibrationAxis = GetCalibrationAxis();
    
        // A pure quaternion of the negated calibration axis, multiplied by the pure quaternion for
        // -Z. Tilt is later multiplied by this reference before its vector part is taken.
        Quaternion invert = new Quaternion(-calibrationAxis.x, -calibrationAxis.y, -calibrationAxis.z, 0);
        Quaternion deviceReference = invert*new Quaternion(0,0,-1,0);
        _axis = deviceReference;
    
        Vector3 xAxis = new Vector3(1,0,0);
        Vector3 yAxis = new Vector3(0,1,0);
        _planeAxisX = xAxis;
        _planeAxisY = yAxis;

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(this.gameObject.transform.position, playerRadius);
    }
	
    void Update()
    {
		
		// Skips movement and crouch updates alike until the countdown clears this flag.
		if (waitingOnCountDown == true)
			return;
			
		if (IsAlive())
		{
			UpdateTiltMovement();
			CapMovement();
		}
		
        // Runs for dead players too.
        UpdateControls();

    }

    public bool IsAlive()
    {
        return playerState == PlayerState.Active || playerState == PlayerState.Invincible;
    }
	
	protected void UpdateControls()
	{
		//crouching code
		if (Input.touchCount >= 1)
		{
			// Any touch at all crouches.
			crouched = true;
		}
		else
		{
			crouched = false;
		}
		
	}
	
  
    void CapMovement()
    {
        Vector3 pos = this.gameObject.transform.position;

        // Keeps the whole circle of playerRadius inside the boundary. Example: with Left -10 and
        // radius 1, an x of -9.5 is moved to -9.
        if (pos.x-playerRadius < boundary.Left)
        {
            pos.x = boundary.Left + playerRadius;
        }

        if ((pos.x+playerRadius > boundary.Right))
        {
            pos.x = boundary.Right - playerRadius;
        }

        if (pos.y+playerRadius > boundary.Top)
        {
            pos.y = boundary.Top - playerRadius;
        }

        if (pos.y-playerRadius < boundary.Bottom)
        {
            pos.y = boundary.Bottom + playerRadius;
        }

        this.gameObject.transform.position = pos;
    }
  
    void BounceMovement()
    {
        Vector3 pos = this.gameObject.transform.position;
        Vector3 bounce = Vector3.one;
        float radius = playerRadius;
        bool bounced = false;
        if (pos.x - radius < boundary.Left)
        {
            bounced = true;
            bounce.x = -1;
            pos.x = boundary.Left + radius;
        }

        if ((pos.x + radius > boundary.Right))
        {
            bounced = true;
            bounce.x = -1;
            pos.x = boundary.Right - radius;
        }

        if (pos.y + radius > boundary.Top)
        {
            bounced = true;
            bounce.y = -1;
            pos.y = boundary.Top - radius;
        }

        if (pos.y - radius < boundary.Bottom)
        {
            bounced = true;
            bounce.y = -1;
            pos.y = boundary.Bottom + radius;
        }

        // Only the axis of a wall that was hit is reflected, and a corner flips both. The original
        // speed is restored after normalizing.
        if (bounced)
        {
            // the speed has to be normalized before the bounce, or else the exiting angle isn't clean
            float speed = lastHeading.magnitude;
            lastHeading.x *= bounce.x;
            lastHeading.y *= bounce.y;
            lastHeading.z = 0;
            lastHeading.Normalize();

            // A zero heading can't be normalized into a direction, so a random in-plane direction
            // is used instead.
            if (lastHeading.sqrMagnitude <= float.Epsilon)
            {
                lastHeading = Random.onUnitSphere;
                lastHeading.z = 0;
                lastHeading.Normalize();
            }

            lastHeading *= speed;
            this.gameObject.transform.position = pos;
        }
    }
    
    void UpdateTiltMovement()
    {
        

        Vector3 wantedAccel = Input.acceleration;
        // Accelerometer x and y are swapped, with a sign change, before being treated as a pure
        // quaternion.
        wantedAccel.x = -Input.acceleration.y;
        wantedAccel.y = Input.acceleration.x;
        

        Quaternion tempQuaternion = new Quaternion(wantedAccel.x, wantedAccel.y, wantedAccel.z, 0);
        // Same as multiplying by _axis; the vector part of the product is the tilt in calibrated
        // space.
        Quaternion accelerationQuat = tempQuaternion * new Quaternion(_axis.x, _axis.y, _axis.z, _axis.w);
        Vector3 diff = new Vector3(accelerationQuat.x, accelerationQuat.y, accelerationQuat.z);  

        Vector3 awayFromAccelVector = new Vector3(0,0,-1);
        // Removes the z component, leaving the tilt's projection onto the XY plane.
        Vector3 localPosAccelPlane = diff - awayFromAccelVector * Vector3.Dot(diff, awayFromAccelVector);
        diff.x = Vector3.Dot(_planeAxisX, localPosAccelPlane); 
        diff.y = Vector3.Dot(_planeAxisY, localPosAccelPlane);
        diff.z = 0;

        Vector3 normalizedVector = new Vector3(0,0,0);
        // Turns the planar vector 90 degrees: (x, y) becomes (-y, x).
        normalizedVector.x = -diff.y;
        normalizedVector.y = diff.x;
        normalizedVector.z = 0;

		float xSens = 1;
		float ySens = 1;
		float tiltMod = TiltSensitivitySetting.GetTiltSetting();
		
		// Each axis scales by 1 + adjust × setting. Example: an xAdjust of 0.5 and a setting of 2
		// give an x sensitivity of 2.
		xSens += TiltSensitivitySetting.xAdjust * tiltMod;		
		ySens += TiltSensitivitySetting.yAdjust * tiltMod;
		
		normalizedVector.x = normalizedVector.x * xSens;
		normalizedVector.y = normalizedVector.y * ySens;
		diff = normalizedVector * playerSpeed * _timeScaler.realTimeDelta;
		
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the editor the step is a unit direction toward the mouse, times speed and
            // real-time delta, and tilt is ignored.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            diff = mousePos - this.gameObject.transform.position;
            diff.z = 0;
            diff.Normalize();
            normalizedVector = diff;
            diff *= playerSpeed * _timeScaler.realTimeDelta;
        }
		
		
        lastHeading = normalizedVector * playerSpeed;
        lastHeading.z = 0;

        Vector3 pos = this.gameObject.transform.position;
        // Only half of the computed step is applied.
        pos += diff*0.5f;
        pos.z = 0;
		
        Vector3 lastPosition = this.gameObject.transform.position;
        this.gameObject.transform.position = pos;    

        // The actual displacement, not the raw tilt, sets the facing.
        Vector3 hdiff = pos - lastPosition;
		
        AdjustRotation(hdiff);
    }

    void AdjustRotation(Vector3 diff)
    {

        // Small moves leave the rotation unchanged and only set the dead-zone flag.
        if (InTiltDeadZone(diff, tiltDeadZone) == false)
        {
            isInDeadZone = false;
            // calculate rotation to match
            currentDesiredRotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            Quaternion rotation = Quaternion.AngleAxis(currentDesiredRotation, new Vector3(0, 0, 1));
            // Turns 20% of the remaining angle per call, so turn speed depends on frame rate.
            this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, rotation, 0.2f);
        }
        else
        {
            isInDeadZone = true;
        }
    }

    Vector3 GetSteeringVector()
    {
        Vector3 wantedAccel = Input.acceleration;
        wantedAccel.x = -Input.acceleration.y;
        wantedAccel.y = Input.acceleration.x;
        Quaternion tempQuaternion = new Quaternion(wantedAccel.x, wantedAccel.y, wantedAccel.z, 0);
        Quaternion accelerationQuat = tempQuaternion * _axis;
        Vector3 diff = new Vector3(accelerationQuat.x, accelerationQuat.y, accelerationQuat.z);
        


        Vector3 awayFromAccelVector = new Vector3(0, 0, -1);
        Vector3 localPosAccelPlane = diff - awayFromAccelVector * Vector3.Dot(diff, awayFromAccelVector);
        diff.x = Vector3.Dot(_planeAxisX, localPosAccelPlane);
        diff.y = Vector3.Dot(_planeAxisY, localPosAccelPlane);
        diff.z = 0;

        Vector3 normalizedVector = new Vector3(0, 0, 0);
        normalizedVector.x = -diff.y;
        normalizedVector.y = diff.x;
        normalizedVector.z = 0;

        // Same tilt pipeline as UpdateTiltMovement but without sensitivity, the half step or the
        // editor mouse path. It returns the step instead of applying it.
        diff = normalizedVector * playerSpeed * _timeScaler.realTimeDelta;

        return diff;
        
    }

    void UpdateCoasting()
    {
        // Moves by half the heading per real-time second, then decays it, so each call leaves a
        // smaller heading for the next.
        this.gameObject.transform.position += lastHeading * _timeScaler.realTimeDelta * 0.5f;

        AdjustRotation(lastHeading);
        lastHeading *= TimeManager.instance.GetGeometricScalar(coastingFriction);
    }
	
	public static bool InTiltDeadZone(Vector3 diff, float deadZone)
	{
		// With the default 0.05, this means a step shorter than about 0.0071 units.
		return diff.sqrMagnitude * 1000 <= deadZone;
	}
	
	public static Vector3 GetCalibrationAxis()
	{
		// check for user specified setting first
		string humanSetting = PlayerPrefs.GetString("positionPreference", "regular");
		Vector3 axis = Vector3.zero;
		
		// An unrecognized preference string falls through to a zero axis. That makes the reference
		// quaternion zero, so any tilt produces no movement.
		if (humanSetting == "regular")
			axis = new Vector3(-0.63f, 0f, 0.92f);
			
		else if (humanSetting == "topdown")
			axis = new Vector3(-0.05f, 0f, 1.12f);
		
		else if (humanSetting == "custom")
		{
			// get custom
			float x = PlayerPrefs.GetFloat("customX", -0.63f);
			float y = PlayerPrefs.GetFloat("customY", 0f);
			float z = PlayerPrefs.GetFloat("customZ", 0.92f);
			
			axis = new Vector3(x, y, z);
			
		}

		return axis;
	}
	
}

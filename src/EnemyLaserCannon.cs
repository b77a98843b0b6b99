/*
 * A boss laser that charges, fires and turns off on a timer. Start creates glow and beam objects
 * as children at the origin point and leaves the laser off. After activationDelay, ChargeLaser
 * shows the glow and schedules FireLaser after chargeUpTime. With firingIntervals set, each
 * interval's end toggles between charging and off, and while on, a raycast sets the beam's length.
 * Tracking speed can be reduced while firing, and the sounds follow disable and enable.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Enemy Laser Cannon")]
public class EnemyLaserCannon : MonoBehaviour
{
    public GameObject laserBeamPrefab;
    public GameObject laserChargeGlowPrefab;
    public GameObject laserOriginPoint;
    public bool modifyTrackingWhileFiring;
    /// <summary>
    /// Each expiry toggles the laser, so entry 0 is on time (including chargeUpTime) and entry 1 is
    /// off time; with an odd count, the roles swap after each wrap. When the array is empty, the
    /// laser stays on once charged.
    /// </summary>
    public float[] firingIntervals;
    
    private GameObject _glowObject;
    private GameObject _beamObject;
    private bool isOn;
    private int currentFireIntervalIndex;
    private bool isUsingIntervals;
    private float intervalTimeLeft;
    /// <summary>
    /// Tracker speed captured in Start, restored on turn-off and scaled on fire.
    /// </summary>
    private float originalTrackingModier;
    private TrackPlayerByRotation _playerTracker;
    /// <summary>
    /// World-space width of the beam collider at instantiation, the divisor that turns a distance
    /// into an x scale.
    /// </summary>
    private float _originalBeamXSize;
    private EnemyLaserBeamHelper _beamHelper;
    /// <summary>
    /// Last raycast hit point; a miss leaves the previous hit in place.
    /// </summary>
    private Vector3 _lastEndPoint;
    /// <summary>
    /// Set in OnDisable from isOn so OnEnable knows whether to restart the laser sounds.
    /// </summary>
    private bool _wasFiring;
    
    public float chargeUpTime = 1f;
    public float trackingModifier = 0.5f;
    public float activationDelay = 5f;
    
    void Start ()
    {
        _wasFiring = false;
        
        _glowObject = Instantiate(laserChargeGlowPrefab, laserOriginPoint.transform.position, Quaternion.identity) as GameObject;
        _beamObject = Instantiate(laserBeamPrefab, laserOriginPoint.transform.position, Quaternion.identity) as GameObject;
        _originalBeamXSize = _beamObject.GetComponent<BoxCollider>().bounds.size.x;
        _beamObject.transform.parent = gameObject.transform;
        _glowObject.transform.parent = gameObject.transform;
        
        _beamObject.transform.localPosition = laserOriginPoint.transform.localPosition;
        _glowObject.transform.localPosition = laserOriginPoint.transform.localPosition;
        
        _beamObject.transform.localRotation = Quaternion.identity;
        _glowObject.transform.localRotation = Quaternion.identity;
        
        _beamHelper = _beamObject.GetComponent<EnemyLaserBeamHelper>();
        _beamHelper.SetupBeamSprites();
        
        
        if ( firingIntervals.Length > 0 )
        {
            isUsingIntervals = true;
            currentFireIntervalIndex = 0;
            intervalTimeLeft = firingIntervals[currentFireIntervalIndex];
        }
        
        if ( modifyTrackingWhileFiring )
        {
            _playerTracker = gameObject.GetComponent<TrackPlayerByRotation>();
            // Without a TrackPlayerByRotation, the option is switched off so later steps never
            // touch a missing tracker.
            if ( _playerTracker == null )
            {
                // Can't modify tracking...
                modifyTrackingWhileFiring = false;
            }
            else
            {
                originalTrackingModier = _playerTracker.trackingSpeed;
            }
        }
        
        // Starts hidden, which also resets tracking speed to the captured value.
        TurnLaserOff();
        
        // A non-positive delay charges at once, and Update then never enters the delay branch.
        if ( activationDelay <= 0f )
        {
            ChargeLaser();
        }
    }
    
    void OnDestroy()
    {
        Fabric.EventManager.Instance.PostEvent("boss/laser_firing", Fabric.EventAction.StopSound, gameObject);
        Destroy ( _glowObject );
        Destroy ( _beamObject ); 
    }
    
    void Update ()
    {       
        // Waiting to turn on...
        if ( activationDelay > 0f )
        {
            // The delay uses Time.deltaTime, while intervals below use TimeManager.deltaTime.
            activationDelay -= Time.deltaTime;
            if ( activationDelay <= 0f )
            {
                ChargeLaser();
            }
            
            // The return skips the interval and length updates, including on the frame the laser
            // charges.
            return;
        }
        
        // Update for Laser turning on and off.
        if ( isUsingIntervals )
        {
            intervalTimeLeft -= TimeManager.deltaTime;
            if ( intervalTimeLeft <= 0f )
            {
                if ( isOn )
                {
                    TurnLaserOff();
                }
                else
                {
                    ChargeLaser();
                }
                
                // The index wraps to 0, so the intervals cycle for as long as the cannon exists.
                currentFireIntervalIndex++;
                if ( currentFireIntervalIndex >= firingIntervals.Length )
                {
                    currentFireIntervalIndex = 0;
                }
                
                intervalTimeLeft = firingIntervals[currentFireIntervalIndex];
            }
        }
        
        if ( isOn )
        {
            UpdateLaserLength();
        }
    }
    
    void OnDisable()
    {   
        // Only the sounds are restarted later; the glow and beam keep whatever active state they
        // had.
        if ( isOn )
        {
            _wasFiring = true;
        }
        else
        {
            _wasFiring = false;
        }
        
        Fabric.EventManager.Instance.PostEvent("boss/laser_firing", Fabric.EventAction.StopSound, gameObject);
    }
    
    void OnEnable()
    {
        // Both the charge and firing sounds play, even if the laser was still charging when
        // disabled.
        if ( _wasFiring )
        {
            Fabric.EventManager.Instance.PostEvent("boss/laser_charge", Fabric.EventAction.PlaySound, gameObject);
            Fabric.EventManager.Instance.PostEvent("boss/laser_firing", Fabric.EventAction.PlaySound, gameObject);
        }
    }
    
    void ChargeLaser()
    {
        Fabric.EventManager.Instance.PostEvent("boss/laser_charge", Fabric.EventAction.PlaySound, gameObject);
        
        isOn = true;
        _glowObject.SetActive(true);
        Animation anim = _glowObject.GetComponentInChildren<Animation>();
        // Rewinding first restarts the glow animation from its start on every charge.
        anim.Rewind();
        anim.Play();
        // FireLaser runs after chargeUpTime through Invoke; a TurnLaserOff that comes sooner
        // cancels it.
        Invoke("FireLaser", chargeUpTime);
    }
    
    void TurnLaserOff()
    {   
        Fabric.EventManager.Instance.PostEvent("boss/laser_firing", Fabric.EventAction.StopSound, gameObject);
        
        isOn = false;
        CancelInvoke("FireLaser");
        _glowObject.SetActive(false);
        _beamObject.SetActive(false);
        
        if ( modifyTrackingWhileFiring )
        {
            _playerTracker.trackingSpeed = originalTrackingModier;
        }
    }
    
    void FireLaser()
    {
        Fabric.EventManager.Instance.PostEvent("boss/laser_firing", Fabric.EventAction.PlaySound, gameObject);
        
        // The glow is hidden once the beam appears, so the two never show together.
        _glowObject.SetActive(false);
        _beamObject.SetActive(true);
        
        if ( modifyTrackingWhileFiring )
        {
            // For example, speed 4 and trackingModifier 0.5 give 2 while firing.
            _playerTracker.trackingSpeed = originalTrackingModier  * trackingModifier;
        }
    }
    
    void UpdateLaserLength()
    {
        // Find closest collider
        float nearestDistance = GetClosestCollider();
        
        // Figure out the x scale
        float length = nearestDistance / _originalBeamXSize;
        // A miss returns -1, so the scale becomes 0 and the beam vanishes; a hit 3 units away with
        // a 0.5-wide beam gives x scale 6.
        if ( nearestDistance < 0 )
        {
            length = 0;
        }
        
        // Set the scale
        Vector3 scale = new Vector3(length, 1, 1);
        _beamObject.transform.localScale = scale;
        
        // The impact sprite uses _lastEndPoint, so after a miss it stays at the previous hit.
        _beamHelper.PositionImpactSprite(_lastEndPoint);
    }

    float GetClosestCollider()
    {
        // Aims from the cannon's pivot through the origin point, so the direction turns with the
        // cannon.
        Vector3 aimDirection = laserOriginPoint.transform.position - gameObject.transform.position;
        RaycastHit hitinfo;
        Vector3 pos = laserOriginPoint.transform.position;
        
        int layerMask = 1<<LayerMask.NameToLayer("solidColliderCollisionLayer");
        
        // Hits only the solid collider layer and only within 100 units.
        if ( Physics.Raycast(pos, aimDirection.normalized, out hitinfo, 100f, layerMask) )
        {
            Vector3 endPoint = hitinfo.point;
            _lastEndPoint.Set( endPoint.x, endPoint.y, endPoint.z );
            return (endPoint - pos).magnitude;
        }
        
        return -1;
    }
}

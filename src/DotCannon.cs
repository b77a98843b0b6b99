/*
 * Fires enemy dots from a gun mount after a start-up delay, with one attempt per coolDown,
 * optionally gated by a repeating boolean pattern. Each shot travels along the line from the
 * cannon's centre to the gun mount, rotated by a random spread. Its speed and lifetime are set on
 * the dot's TurretShotEnemy component. BossCore disables these components when a boss starts its
 * death sequence, which stops the firing.
 */
using UnityEngine;
using Fabric;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Dot Cannon")]
public class DotCannon : MonoBehaviour
{
    // UNITY INSPECTOR PROPERTIES

    public GameObject gunMount;

    /// <summary>
    /// Counted down with Time.deltaTime, whereas the cooldown uses TimeManager.deltaTime.
    /// </summary>
    public float activiationDelay = 3.0f;
    public float coolDown = 0.5f;
    /// <summary>
    /// Total spread in whole degrees. A value of 10 gives an offset from -5 to 4, because the int
    /// Random.Range excludes its maximum.
    /// </summary>
    public int angleSpread;

    public float dotSpeed = 1.0f;
    public float dotLifeInSeconds = 7;

    public string firingSound = string.Empty;

    /// <summary>
    /// Each entry is used by one cooldown tick and the pattern repeats; a false entry skips that
    /// shot.
    /// </summary>
    public bool[] firingPattern;
    public bool allowDotsToAppear = false;

    // END UNITY INSPECTOR PROPERTIES

    float timeTilFire;

    int firingPatternIndex;

    bool useFiringPattern;

    /// <summary>
    /// Counts only shots whose dot was created.
    /// </summary>
    [HideInInspector]
    public int dotsFired = 0;

    void Start()
    {
        firingPatternIndex = 0;
        useFiringPattern = false;

        if (firingPattern != null)
        {
            useFiringPattern = firingPattern.Length > 0;
        }
    }

    void OnDrawGizmos()
    {
        Vector3 start = gameObject.transform.position;
        // The gizmo only draws a unit line along +x from the cannon, not the real firing
        // direction.
        Vector3 direction = new Vector3(1, 0, 0);

        Gizmos.DrawLine(start, start + direction * 1);

    }

    void Update()
    {
        if (activiationDelay > 0.0f)
        {
            activiationDelay -= Time.deltaTime;
            return;
        }

        timeTilFire -= TimeManager.deltaTime;

        // timeTilFire starts at 0, so the first attempt comes on the first frame after the delay
        // ends.
        if (timeTilFire < 0.0f)
        {
            timeTilFire = coolDown;

            if (CanShoot())
            {
                ShootDot();
            }

        }
    }

    bool CanShoot()
    {
        if (useFiringPattern)
        {
            bool shootBool = firingPattern[firingPatternIndex];

            // The index advances on every tick and wraps around. The pattern {true,false,false}
            // with coolDown 0.5 shoots once every 1.5 seconds.
            firingPatternIndex++;

            if (firingPatternIndex >= firingPattern.Length)
            {
                firingPatternIndex = 0;
            }

            return shootBool;
        }

        return true;
    }

    void ShootDot()
    {
        Vector3 spawnLocation = gunMount.transform.position;

        var newDot = EnemyDotAI.CreateEnemyDot(spawnLocation);
        if (newDot == null)
        {
            return;
        }

        var dotAI = newDot.GetComponent<EnemyDotAI>();
        // The dot must carry TurretShotEnemy.
        var turretAI = newDot.GetComponent<TurretShotEnemy>();

        turretAI.speed = dotSpeed;
        turretAI.timeOut = dotLifeInSeconds;

        // Direction runs from the cannon to the mount. A mount at the cannon's centre gives a zero
        // vector; Atan2 then returns 0 degrees and the shot goes along +x.
        Vector3 travelDir = spawnLocation - gameObject.transform.position;
        travelDir.z = 0;

        float angleInDeg = Mathf.Atan2(travelDir.y, travelDir.x) * Mathf.Rad2Deg;
        angleInDeg += Random.Range(-angleSpread / 2, angleSpread / 2);
        turretAI.direction = new Vector3(Mathf.Cos(angleInDeg * Mathf.Deg2Rad),
                                         Mathf.Sin(angleInDeg * Mathf.Deg2Rad), 0.0f);

        if (allowDotsToAppear)
        {
            // BounceAppear plays first, and the dot switches to TurretShotEnemy afterward.
            dotAI.BounceAppear();
            dotAI.targetStateAfterBounceAppear = "TurretShotEnemy";
        }
        else
        {
            dotAI.ChangeToState("TurretShotEnemy");
        }

        if (!string.IsNullOrEmpty(firingSound))
        {
            EventManager.Instance.PostEvent(firingSound, EventAction.PlaySound, gameObject);
        }

        dotsFired++;
    }
}

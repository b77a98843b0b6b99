/*
 * Drives a crate boss that BossCore notifies with SendMessage on its parent object. Each
 * OnWeakpointDestroyed kicks the crate's rigidbody with a random impulse and spin, and
 * OnBossDefeated drops a jewel at every marker. FuseRanOut is called by CrateBossHelper when its
 * timer expires; it bursts enemy dots outward from the markers and removes the crate.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrateBoss : MonoBehaviour {

    public List<GameObject> dotSpawnMarkers;
    public GameObject crateRigidBody;
    public GameObject colliderObject;

    public float explosionForce = 40.0f;
    public float explosionRadius = 2.0f;

	// Use this for initialization
	void Start () 
    {
        GameObject topWall = GameObject.FindGameObjectWithTag("topWall");
        // Lets the crate pass through the top wall; both objects need colliders, and an object
        // tagged topWall must exist.
        Physics.IgnoreCollision(colliderObject.collider, topWall.collider);
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDrawGizmos()
    {
        // Shows in the editor the radius used for the dot explosion.
        Gizmos.DrawWireSphere(gameObject.transform.position, explosionRadius);
    }

	public void OnBossDefeated()
    {
        SpawnJewelsOnCrate();
	}

    void SpawnDotsOnCrate()
    {
        foreach (var marker in dotSpawnMarkers)
        {
            var newDot = EnemyDotAI.CreateEnemyDot(marker.transform.position);
            if (newDot == null)
            {
                // A failed creation ends the loop, so later markers get no dot.
                return;
            }

            var dotAI = newDot.GetComponent<EnemyDotAI>();
            dotAI.disableBounceMovement = true;
            dotAI.ChangeToState("PhysicsDotBehavior");

            var dotPhysics = newDot.GetComponent<PhysicsDotBehavior>();
            // The force is centred on the collider object, pushing dots outward from the crate.
            dotPhysics.AddExplosionForce(explosionForce, colliderObject.transform.position, explosionRadius);
        }
    }

    void SpawnJewelsOnCrate()
    {
        foreach (var marker in dotSpawnMarkers)
        {
            JewelItem.CreateJewel(marker.transform.position);
        }
    }

    public void OnWeakpointDestroyed()
    {
        const float upForce = 3.0f;
        const float xForce = 1.0f;
        const float zRotAmount = 0.1f;

        var pushforce = new Vector3(0.0f, upForce, 0.0f);
        // The impulse is 3 upward plus a random sideways push between -1 and 1, for example (0.4,
        // 3, 0), followed by a random z spin of up to 0.1 either way.
        pushforce += Vector3.right * Random.Range(-xForce, xForce);

        crateRigidBody.rigidbody.AddForce(pushforce, ForceMode.Impulse);

        var rotSpin = Vector3.forward * Random.Range(-zRotAmount, zRotAmount);
        crateRigidBody.rigidbody.AddTorque(rotSpin, ForceMode.Impulse);

    }

    public void FuseRanOut()
    {
        SpawnDotsOnCrate();

        Object.Destroy(gameObject);
    }
}

/*
 * Counts down the crate's fuse, shows the whole seconds left on a TextMesh, and tells the owning
 * CrateBoss when the fuse expires. Touching it kills a killable player.
 */
using UnityEngine;

public class CrateBossHelper : MonoBehaviour {

    public GameObject crateBossOwner;
    public GameObject crateTimer;

    public float fuseTimeTilExplode = 5.0f;

    float fuseTimeLeft;

    TextMesh textTimer;

    int currentTimeDisplay = 0;

	// Use this for initialization
	void Start () {
        fuseTimeLeft = fuseTimeTilExplode;

        currentTimeDisplay = (int)fuseTimeLeft;

        // The int overload gives a random z torque from -10 to 9.
        gameObject.rigidbody.AddTorque(Vector3.forward * Random.Range(-10, 10), ForceMode.Force);

        textTimer = crateTimer.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {

        fuseTimeLeft -= TimeManager.deltaTime;

        // Casting truncates, so 4.98 shows 4 and any value between 0 and 1 shows 0. The text is
        // only rewritten when this whole number changes.
        int timeReadDisplay = (int)fuseTimeLeft;

        if (timeReadDisplay != currentTimeDisplay)
        {
            currentTimeDisplay = timeReadDisplay;

            textTimer.text = currentTimeDisplay.ToString();            
        }

        if (fuseTimeLeft <= 0.0f)
        {
            // Once the fuse reaches zero the owner is told; FuseRanOut destroys the owner.
            crateBossOwner.GetComponent<CrateBoss>().FuseRanOut();
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            var plrControl = other.gameObject.GetComponent<PlayerControl>();
            // Only a player that reports itself killable is crashed.
            if (plrControl.IsKillable())
            {
                plrControl.CrashAndBurn();
            }
        }
    }
}

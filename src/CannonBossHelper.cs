using UnityEngine;

public class CannonBossHelper : MonoBehaviour {

    public float rotationSpeed;

    float angle;

	// Use this for initialization
	void Start ()
    {	
	}
	
	// Update is called once per frame
	void Update ()
    {
        angle += rotationSpeed * TimeManager.deltaTime;

        gameObject.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}

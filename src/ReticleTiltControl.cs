/*
 * Turns a reticle to point along the current device tilt, or toward the mouse in the Windows
 * editor. Start builds the calibration reference once from PlayerControl's stored axis, so this
 * component doesn't pick up later preference changes. Each frame the tilt goes through the same
 * quaternion and plane projection as the player controls, and the reticle eases toward the
 * resulting angle.
 */
using UnityEngine;

public class ReticleTiltControl : MonoBehaviour
{
		[HideInInspector]
		public float angle = 0;
		
		public float reticleSpeed = 20.0f;
		
		private Vector3 _planeAxisX;
		private Vector3 _planeAxisY;
		
		private Quaternion _axis;
	
	// Use this for initialization
	void Start ()
	{
		Vector3 calibrationAxis = PlayerControl.GetCalibrationAxis();
    
        Quaternion invert = new Quaternion(-calibrationAxis.x, -calibrationAxis.y, -calibrationAxis.z, 0);
        Quaternion deviceReference = invert*new Quaternion(0,0,-1,0);
        _axis = deviceReference;
    
        Vector3 xAxis = new Vector3(1,0,0);
        Vector3 yAxis = new Vector3(0,1,0);
        _planeAxisX = xAxis;
        _planeAxisY = yAxis;		
	}

	
	// Update is called once per frame
	void Update ()
	{
		UpdateMovement();
	}
	
	void UpdateMovement ()
	{
		Vector3 wantedAccel = Input.acceleration;
		wantedAccel.x = -Input.acceleration.y;
		wantedAccel.y = Input.acceleration.x;
		
		Quaternion tempQuaternion = new Quaternion(wantedAccel.x, wantedAccel.y, wantedAccel.z, 0);
		Quaternion accelerationQuat = tempQuaternion * _axis;
		Vector3 diff = new Vector3(accelerationQuat.x, accelerationQuat.y, accelerationQuat.z);
		

		Vector3 awayFromAccelVector = new Vector3(0,0,-1);
		Vector3 localPosAccelPlane = diff - awayFromAccelVector * Vector3.Dot(diff, awayFromAccelVector);
		diff.x = Vector3.Dot(_planeAxisX, localPosAccelPlane); 
		diff.y = Vector3.Dot(_planeAxisY, localPosAccelPlane);
		diff.z = 0;

		Vector3 normalizedVector = new Vector3(0,0,0);
		normalizedVector.x = -diff.y;
		normalizedVector.y = diff.x;
		normalizedVector.z = 0;

		// Speed and frame time only scale the step's length, so they don't change the angle. With
		// no tilt the step is zero, and Atan2 gives 0 degrees.
		diff = normalizedVector * reticleSpeed * Time.deltaTime;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            diff = mousePos - this.gameObject.transform.position;
            diff.Normalize();
            normalizedVector = diff;
            diff *= reticleSpeed * Time.deltaTime;
        }
		angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// Maps the angle into 0..360; for example, -90 becomes 270.
		while (angle < 0)
		{
			angle+=360;
		}
			
        Quaternion rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
        // Turns 30% of the remaining angle each frame.
        this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, rotation, 0.30f);
	

	}
}

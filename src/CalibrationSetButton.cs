/*
 * Saves the current tilt as the custom calibration and resets the calibration player.
 */
using UnityEngine;

public class CalibrationSetButton : MonoBehaviour {
	public CalibrationScreenLogic logic;
	
	private void OnClick() {
		Vector3 acceleration = Input.acceleration;
		// Rotates the axes and then negates: x = y, y = -x, z = -z. For example, (0.2, -0.5, -0.8)
		// is stored as (-0.5, -0.2, 0.8).
		acceleration.x = -Input.acceleration.y;
		acceleration.y = Input.acceleration.x;
		acceleration*= -1.0f;
		
		PlayerPrefs.SetFloat("customX", acceleration.x);
		PlayerPrefs.SetFloat("customY", acceleration.y);
		PlayerPrefs.SetFloat("customZ", acceleration.z);
		
		logic.ResetPlayer();
	}
}

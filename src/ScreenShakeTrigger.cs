using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/Screen Shake Trigger")]
public class ScreenShakeTrigger : MonoBehaviour {
	public float amount;
	public float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shakes once on the first frame this is enabled; turning it off leaves it ready for the
		// next enable.
		Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(amount, time);
		enabled = false;
	}
}

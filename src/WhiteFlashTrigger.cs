using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/White Flash Trigger")]
public class WhiteFlashTrigger : MonoBehaviour {
	public float alpha;

	// Use this for initialization
	void Start () {
		// Clamping in Start limits the flash alpha to 0..1 whatever value was set in the
		// inspector.
		alpha = Mathf.Clamp(alpha, 0f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(alpha);
		enabled = false;
	}
}

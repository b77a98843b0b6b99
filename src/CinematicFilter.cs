/*
 * Turns a cinematic look on and off with this component's enabled state. Unless DeviceInfo reports
 * low shader graphics, enabling spawns the letterbox prefab and turns on bloom and color curves,
 * and disabling undoes both.
 */
using UnityEngine;

// Cinematic filter that
// letter boxes edges
// 
public class CinematicFilter : MonoBehaviour {
	public ColorCorrectionCurves curves;
	public Bloom bloom;
	public GameObject letterBoxPrefab;
	private GameObject letterBox;

	void OnEnable(){
		if(!DeviceInfo.IsLowShaderGraphics){
			letterBox = Instantiate(letterBoxPrefab) as GameObject;
			bloom.enabled = true;
			curves.enabled = true;
		}
	}
	void OnDisable(){
		if(!DeviceInfo.IsLowShaderGraphics){
			Destroy(letterBox);
			bloom.enabled = false;
			curves.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Both static helpers need a CinematicFilter on the main camera.
	/// </summary>
	public static bool IsCinematicFilterOn(){
		return Camera.main.GetComponent<CinematicFilter>().enabled;
	}
	public static void SetCinematicFilter(bool on){
		Camera.main.GetComponent<CinematicFilter>().enabled = on;
	}
}

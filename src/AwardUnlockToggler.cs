using UnityEngine;

/// <summary>
/// Tints the sprite on this object by the unlock state.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class AwardUnlockToggler : MonoBehaviour {

	public Color unlockColor = Color.white;
	public Color lockColor = Color.black;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetUnlocked(bool unlocked) {
		if(unlocked) {
			gameObject.GetComponent<UISprite>().color = unlockColor;
		}
		else {
			gameObject.GetComponent<UISprite>().color = lockColor;
		}
	}
}

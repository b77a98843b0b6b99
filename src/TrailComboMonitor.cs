/*
 * Swaps the normal trail for a colored combo trail. Each added link hides the default
 * TrailRenderer and shows the color object matching the multiplier. Combo end restores the default
 * trail and hides every color.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailComboMonitor : MonoBehaviour {
	public GameObject[] comboColors;

	TrailRenderer _trail;

	// Use this for initialization
	void Start () {
		_trail = GetComponent<TrailRenderer>();
	}
	
	void OnEnable ()
	{
		Messenger<ComboChainLink>.AddListener("comboLinkAdded", OnLinkAdded);
		Messenger.AddListener("comboEnded", OnComboEnd);
	}
	
	void OnDisable ()
	{
		Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", OnLinkAdded);
		Messenger.RemoveListener("comboEnded", OnComboEnd);
	}
	
	void OnLinkAdded(ComboChainLink link)
	{
		_trail.enabled = false;
		DisableComboAllTrails();
		// Multiplier 2 maps to the first color, and 1 or less shows none. Past the end of the
		// array the last color is used; with 3 colors, multiplier 7 gives index 5 and shows the
		// last.
		int multiplier = ComboMonitor.Instance.MultiplierValue - 2;
		if( multiplier >= 0 && multiplier < comboColors.Length )
		{			
			comboColors[multiplier].SetActive(true);
		}
		else if ( multiplier >= comboColors.Length )
		{
			comboColors[comboColors.Length - 1].SetActive(true);
		}
	}
	
	void OnComboEnd()
	{
		_trail.enabled = true;
		DisableComboAllTrails();
	}
	
	void DisableComboAllTrails()
	{
		foreach( GameObject color in comboColors )
		{
			color.SetActive(false);
		}
	}
	
	

	// Update is called once per frame
	void Update () {
	
	}
}

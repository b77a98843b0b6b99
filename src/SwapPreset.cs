using UnityEngine;

// Swap preset informs the dynamic mixer to switch to the preset we give it
// Pay attention that this doesn't ever switch back.  It can be done with some orchestration

public class SwapPreset : MonoBehaviour {

	public string from;
	public string to;
	
	// Use this for initialization
	void Start () {
		
		// This is a one-way switch made when the component starts.
		Fabric.GetDynamicMixer.Instance().SwitchPreset( from, to);

	}
	
	// Update is called once per frame
	void Update () {
	}
}

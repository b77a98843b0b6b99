/*
 * Supplies Fabric, once registered in Start, with a clock reading unscaled real time since
 * startup.
 */
using UnityEngine;
using Fabric;

public class AudioCustomTimer : MonoBehaviour, ICustomTimer {

	// Use this for initialization
	void Start () {
		FabricManager.Instance.RegisterCustomTimer( this );

	}
	
	public float Get () {

		return Time.realtimeSinceStartup;
	}
   
	

}

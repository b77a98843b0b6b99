/*
 * Posts every configured Fabric event as a play request on this object, in array order.
 */
using UnityEngine;

public class MultiAudioTrigger : MonoBehaviour {
	
	public string[] eventNames;
	
	public void PlayFabricMultiSound() 
	{
		foreach( string name in eventNames ) {
			Fabric.EventManager.Instance.PostEvent( name , Fabric.EventAction.PlaySound,  gameObject);
		}
	}
}

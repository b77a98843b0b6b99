using UnityEngine;

public class EnemyBehavior : MonoBehaviour {
	
	
	// Use this for initialization
	public virtual void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every behaviour receives this broadcast, which is how switching state turns all the others
	/// off before one is turned on.
	/// </summary>
	public void EnableEnemyBehaviors(bool _enabled){
		this.enabled = _enabled;
	}
}

/*
 * Holds dot and roll-over kill tallies for one weapon object and announces itself through
 * "killCounterAdded" when enabled. When "weaponFinished" names this object, it reports dot kills
 * to "scoredata_addCombo", and to "multiplierAdded" together with itself.
 */
using UnityEngine;

public class KillCounter : MonoBehaviour {		
	public WeaponCounterType counterType;
	
	private int _dotKills;
	private int _rollOverKills;
	
	public int DotKills { get { return _dotKills; } set { _dotKills = value; } }
	public int RollOverKills { get { return _rollOverKills; } set { _rollOverKills = value; } }
	
	// Use this for initialization
	void Start () {

	}
	
	void OnEnable() {
	
		Messenger<GameObject>.AddListener("weaponFinished", WeaponFinished);
		Messenger<KillCounter>.Invoke( "killCounterAdded", this );
	}
	
	void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("weaponFinished", WeaponFinished);
	}
	
	void WeaponFinished( GameObject weapon )
	{
		if( gameObject == weapon )
		{
			OnWeaponEnd();
		}
	}
	
	void OnWeaponEnd()
	{
		// A weapon that ended with zero dot kills sends neither message.
		if( _dotKills > 0 )
		{
			Messenger<int>.Invoke( "scoredata_addCombo", _dotKills );
			Messenger<int,KillCounter>.Invoke( "multiplierAdded", _dotKills, this );
		}
	}
	
	bool IsInCombo()
	{		
		return ComboMonitor.Instance.IsInCombo;
	}
}

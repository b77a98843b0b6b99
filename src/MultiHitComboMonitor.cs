/*
 * Rewards repeated pick-up hits of weaponType within a time window. The first matching hit starts
 * a countdown of triggerTimeLimit. The triggerAmount-th hit unlocks award 2 and adds the main
 * link, and each later hit adds a bonus link named with the running count. A hit of any other
 * type, or the countdown running out, clears the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiHitComboMonitor : MonoBehaviour {
	public string mainComboName = "Match 3";
	public string bonusComboName = "Match";
	
	public WeaponCounterType weaponType = WeaponCounterType.Nuke;
	public int triggerAmount = 3;
	public float triggerTimeLimit = 3;
	
	List<WeaponCounterType> _pickUpCounters;
	
	private float _timeLeft;

	void Awake()
	{
		_pickUpCounters = new List<WeaponCounterType>();
	}

	void OnEnable()
	{
		Messenger<WeaponCounterType>.AddListener("pickUpHit", OnPickUpHit);
	}
	
	void OnDisable()
	{
		Messenger<WeaponCounterType>.RemoveListener("pickUpHit", OnPickUpHit);
	}
	
	public void OnPickUpHit( WeaponCounterType counter )
	{			
		if( counter == weaponType )
		{				
			_pickUpCounters.Add(counter);
			
			if( _pickUpCounters.Count == 1 )
			{
				// The window starts at the first hit and is not extended by later ones.
				_timeLeft = triggerTimeLimit;
			}
			
			if( _pickUpCounters.Count == triggerAmount )
			{
				CreateMainChainLink();
			}
			else if( _pickUpCounters.Count > triggerAmount )
			{
				// With triggerAmount 3, for example, the fourth hit adds "Match 4" and the fifth
				// "Match 5".
				ComboMonitor.Instance.AddLink( new ComboChainLink(bonusComboName + " " + _pickUpCounters.Count) );
			}
		}
		else
		{
			ClearNukeCombo();
		}
	}
	
	void CreateMainChainLink()
	{
		AwardListener.UnlockAward(2);
		ComboMonitor.Instance.AddLink( new ComboChainLink(mainComboName) );
	}
	
	void ClearNukeCombo()
	{
		_pickUpCounters.Clear();
	}

	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
		_timeLeft -= TimeManager.deltaTime;
		// After a clear, the timer keeps running negative until the next first hit resets it.
		if( _timeLeft <= 0 && _pickUpCounters.Count > 0 )
		{
			ClearNukeCombo();
		}
	}
}

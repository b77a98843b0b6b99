/*
 * For the award view whose awardID matches the broadcast id, hides the objects of every entry
 * whose game type differs from the award's game type. Objects of the matching entry are left as
 * they are. Nothing here reactivates objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PendantMountSwitcher : MonoBehaviour {
	
	public GameType currentGameType;
	
	[Serializable]
	public class PendantMountEntry {
		[SerializeField]
		public GameType gameType;
		
		[SerializeField]
		public List<GameObject> relevantObjects;
	}
	
	/// <summary>
	/// A type may appear in several entries; each non-matching entry is hidden separately.
	/// </summary>
	public PendantMountEntry[] switcher;
	
	[HideInInspector]
	public int awardID;
	
	void Awake() {
		// Registered in Awake, so data reaches the object while it is inactive.
		Messenger<AwardDataComponent>.AddListener("SetAwardViewData", SetPendantData);		
	}
	
	void OnDestroy() {
		Messenger<AwardDataComponent>.RemoveListener("SetAwardViewData", SetPendantData);		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void SetPendantData(AwardDataComponent data) {
		if(data.id == awardID) {
			SwitchToGameMode(data.gameType);
		}
	}
	
	void SwitchToGameMode(GameType gameType) {
		// A game type with no entry hides every listed object.
		foreach(PendantMountEntry entry in switcher) {
			if(entry.gameType != gameType) {
				foreach(GameObject g in entry.relevantObjects) {
					g.SetActive(false);
				}
			}
		}
	}
}

/*
 * Keeps one award manager alive across scenes and answers tier and award questions for each game
 * type. The instance is created on first access from a Resources prefab, and its Awake registers
 * it. Award queries scan the AwardDataComponent children on every call. Tier names and weapon
 * unlocks come from the serialized tierLevels array, and the current tier comes from
 * TierStatusComponent instances on the same object. ResetAllAwards clears achievements, tier
 * status and stored boss progress, then broadcasts a reset message.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardManager : MonoBehaviour
{
	

	
	public TierData[] tierLevels;
	
	
	
	private static AwardManager _instance = null;
	public static AwardManager instance
	{
		get
		{
			if (_instance == null)
			{
				// If the prefab does not load, nothing is created and the getter returns null.
				LazyLoadAM();
			}
			return _instance;
		}
	}
	
	public static void LazyLoadAM()
	{
		GameObject prefab = Resources.Load("gdata/AwardManager") as GameObject;

		if (prefab)
		{
			Instantiate(prefab);	
		}			
	}
	
	
	void Awake() {
		// Set in Awake, which runs during Instantiate, so the lazy getter has a value as soon as
		// LazyLoadAM returns; any later instance overwrites this one.
		_instance = this;	
		DontDestroyOnLoad(gameObject);	
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	public int NextTier(GameType gt, int tier)
	{
		// Advance one tier, then clamp Classic to 12 and CodeRed to 6; other game types are not
		// clamped. For example, Classic 12 becomes 13, which clamps back to 12.
		tier++;
		if (gt == GameType.Classic) {
			if (tier > 12){
				tier = 12;
			}
		} else if (gt == GameType.CodeRed) {
			if (tier > 6){
				tier = 6;
			}
		}
		
		return tier;
		
	}
	
	public List<AwardDataComponent> GetAwardsForTier(GameType gt, int tier) 
	{
		AwardDataComponent[] awards = gameObject.GetComponentsInChildren<AwardDataComponent>();

		List<AwardDataComponent> retVal = new List<AwardDataComponent>();
		
		foreach(AwardDataComponent award in awards) {
			
			if (award.gameType == gt && award.tier == tier) {
				retVal.Add(award);
			}
			
		}
		
		// sort it
		retVal.Sort((AwardDataComponent x, AwardDataComponent y) => x.id.CompareTo(y.id));
		return retVal;
	}
	
	public string GetTierName(GameType gt, int awardLevel)
	{
		foreach(TierData tierData in tierLevels) {
			if (tierData.level == awardLevel && tierData.gameType == gt) {
				return tierData.name;
			}
		}
		
		// Fallback name when no tier entry matches both the game type and the level.
		return "The Lost Tier";
	}
	
	public int GetNextWeaponUnlockTier(GameType gt, int tier) {
		
		// Walks forward one level at a time until a tier has an unlock or a level has no tier
		// entry, so a gap in levels ends the search and gives 0. For example, from tier 3, if tier
		// 4 unlocks None and tier 5 unlocks a weapon, the result is 5.
		int index = tier + 1; //start at the tier after the current tier
		
		TierData aData = GetTierData(gt, index);
		while(aData != null) {
			if (aData.unlocks != UnlockWeaponType.None) {
				return aData.level;
			}
			index++;
			aData = GetTierData(gt, index);
		}
		return 0;
	}

	public int GetTotalUnlockedAwards(GameType gt)
	{
		int total = 0;
		
		AwardDataComponent[] awards = gameObject.GetComponentsInChildren<AwardDataComponent>();
		foreach(AwardDataComponent aComponent in awards) {
			if (aComponent.gameType == gt && aComponent.unlocked) {
				total++;	
			}
		} 
		
		return total;
	}
	
	public int GetTotalAwards(GameType gt)
	{
		int total = 0;
		
		AwardDataComponent[] awards = gameObject.GetComponentsInChildren<AwardDataComponent>();
		foreach(AwardDataComponent aComponent in awards) {
			if (aComponent.gameType == gt) {
				total++;	
			}
		} 
		
		return total;
	}	
	
	public bool IsAwardActive(int awardID) {
		
		AwardDataComponent[] awards = gameObject.GetComponentsInChildren<AwardDataComponent>();
		foreach(AwardDataComponent aComponent in awards) {
			
			if (aComponent.id == awardID) {
				if (aComponent.IsActiveInCurrentTier) {
					
					// An award counts as active only if it is in the current tier and still
					// locked; a match that fails lets the scan go on to other components with the
					// same id.
					if (!aComponent.unlocked) {
						return true;	
					}
				}
			}
		} 
		
		return false;
	}
	
	
	public int GetCurrentTier(GameType gt) {
		TierStatusComponent[] comps = gameObject.GetComponents<TierStatusComponent>();
		foreach(TierStatusComponent tierComp in comps) {
			if (tierComp.gameType == gt) {
				return tierComp.tier;
			}
		}
		// Defaults to tier 1 when no status component exists for the game type.
		return 1;		
	}
	
	public UnlockWeaponType GetUnlockForTier(GameType gt, int tier) {
		TierData data = GetTierData(gt,tier);
		
		return data.unlocks;
		
	}
	
	
	public void ResetAllAwards()
	{
		SocialGamingManager.ResetAchievements();
		
		TierStatusComponent[] comps = gameObject.GetComponents<TierStatusComponent>();
		foreach(TierStatusComponent tierComp in comps) {
			tierComp.ResetStatus();	
		}
		
		PlayerPrefs.SetInt("classic_boss_gauntlet_started",0);
		PlayerPrefs.SetInt("codered_boss_gauntlet_started",0);
		PlayerPrefs.SetInt("classic_boss_index",0);
		PlayerPrefs.SetInt("red_boss_index",0);
		PlayerPrefs.SetInt("ThreesCompanyKey",0);
		Messenger.Invoke("ResetAllAchievements");
	}

	
	
	private TierData GetTierData(GameType gt, int tier) {
		foreach(TierData aData in tierLevels) {
			// The first entry that matches both the game type and the level wins.
			if (aData.gameType == gt && aData.level == tier) {
				return aData;	
			}	
		}
		return null;
	}
	
	private void PrintAllAwardMetaData()
	{
		AwardDataComponent[] awards = gameObject.GetComponentsInChildren<AwardDataComponent>();

		string output = string.Empty;
		
		foreach(AwardDataComponent award in awards) {
					
			output += award.PrintMetaData();
			output += "\n";
			output += "\n";
		}
		
		Debug.Log(output);
	}
	
	[System.Serializable]
	public class TierData {
		[SerializeField]
		public GameType gameType;
		[SerializeField]
		public int level;
		[SerializeField]
		public UnlockWeaponType unlocks;
		[SerializeField]
		public string name;
	}
}

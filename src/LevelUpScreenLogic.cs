/*
 * Drives the level-up screen. A "SetAwardMetaData" broadcast picks the classic or code-red prefab,
 * spawns it inactive and passes it the type and tier. Start activates it and, after upgradeDelay,
 * broadcasts "UpgradeTierStatus" so that LevelUpSlotFiller animates the next slot. The tier is
 * then re-read from AwardManager.
 */
using UnityEngine;

public class LevelUpScreenLogic : MonoBehaviour {

	public GameObject classicPrefab;
	public GameObject codeRedPrefab;
	
	private GameType _gameType;
	private int _awardTier;
	private GameObject _levelUpObj;
	public float upgradeDelay = 1.0f;
	
	void Awake() {
		Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
	}
	
	void OnDestroy() {
		Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
	}
	
	// Use this for initialization
	void Start () {
		// Null when no metadata arrived before Start.
		if(_levelUpObj != null)
			_levelUpObj.SetActive(true);
		
		Invoke("Upgrade", upgradeDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetupAwardMetaData(GameType gt, int tier) {
		_gameType = gt;
		_awardTier = tier;
		
		GameObject newLvlUp = null;
		
		if(gt == GameType.Classic) {
			newLvlUp = Instantiate(classicPrefab) as GameObject;
		}
		else if(gt == GameType.CodeRed) {
			newLvlUp = Instantiate(codeRedPrefab) as GameObject;
		}
		
		LevelUpSlotFiller fill = newLvlUp.GetComponent<LevelUpSlotFiller>();
		// Passed directly as well as through the broadcast.
		fill.SetupAwardMetaData(gt, tier);
		// Stays hidden until this screen's Start shows it.
		newLvlUp.SetActive(false);		
		
		_levelUpObj = newLvlUp;
		
		// Raises the level-up music parameter; the continue buttons set it back to zero.
		Fabric.EventManager.Instance.SetParameter("music/all_themes", "LevelUpVolume", 1.0f);
	}
	
	void Upgrade() {
		Messenger<GameType>.Invoke("UpgradeTierStatus", _gameType);
		_awardTier = AwardManager.instance.GetCurrentTier(_gameType);
	}
	
	void TransitionOut() {
		if(_levelUpObj != null) {
			_levelUpObj.animation.Play("levelUp_Outro");
			
			// Destroyed after the length of the animation's default clip.
			Destroy(_levelUpObj, _levelUpObj.animation.clip.length);
		}
	}
}

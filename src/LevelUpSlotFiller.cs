/*
 * Shows a game type's tier as a row of filled slots. Metadata for another game type deactivates
 * the object. Matching metadata shows the first awardTier slots already at the end of their
 * animation. An "UpgradeTierStatus" broadcast adds one slot, plays its animation and, after
 * shakeDelay, broadcasts "camShake".
 */
using UnityEngine;

public class LevelUpSlotFiller : MonoBehaviour {

	public float shakeAmount;	
	public float shakeTime;
	
	public GameType gameType;
	public int awardTier;
	
	public float shakeDelay = 1.41666f;
	
	public GameObject[] filledSlots;
	
	void Awake() {
		Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
		Messenger<GameType>.AddListener("UpgradeTierStatus", UpgradeTierStatus);
	}
	
	void OnDestroy() {
		Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
		Messenger<GameType>.RemoveListener("UpgradeTierStatus", UpgradeTierStatus);
	}
	
	public void SetupAwardMetaData(GameType gt, int tier) {
		if(gt != gameType) {
			gameObject.SetActive(false);
			return;
		}
		
		awardTier = tier;
		EnableSlots();
	}
	
	void EnableSlots() {
		foreach(GameObject slot in filledSlots) {
			slot.SetActive(false);
		}
		
		// For example, awardTier 3 shows slots 0 to 2.
		for(int i = 0; i < awardTier; i++) {
			filledSlots[i].SetActive(true);
			filledSlots[i].animation.Stop();
			filledSlots[i].animation.playAutomatically = false;
			
			foreach(AnimationState state in filledSlots[i].animation ) {
				// Moving every state to its end and sampling poses each slot in its finished look
				// without playing it.
				state.normalizedTime = 1.0f;
			}
			
			filledSlots[i].animation.Sample();
		}
	}

	void UpgradeTierStatus(GameType gt) {
		if(gt != gameType)
			return;
		
		awardTier++;
		// For example, moving from tier 3 to tier 4 animates filledSlots[3].
		GameObject slot = filledSlots[awardTier - 1];
		slot.SetActive(true);
		slot.animation.Rewind();
		slot.animation.Play();
		// Delays the shake until the slot animation reaches its impact point.
		Invoke("FinishedUpgrade", shakeDelay);
	}
	
	void FinishedUpgrade() {
		// Arguments are amount, duration and the "Default" layer.
		Messenger<float, float, int>.Invoke("camShake", shakeAmount, shakeTime, LayerMask.NameToLayer("Default"));
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

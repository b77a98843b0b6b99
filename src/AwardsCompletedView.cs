using UnityEngine;

/// <summary>
/// Deactivates itself when the broadcast game type is not its own; it never reactivates.
/// </summary>
public class AwardsCompletedView : MonoBehaviour {

	public GameType gameType;

	// Use this for initialization
	void Awake () {
		Messenger<GameType>.AddListener("SetAwardCompletedGameTypeData", SetData);
	}
	
	void OnDisable () {
		Messenger<GameType>.RemoveListener("SetAwardCompletedGameTypeData", SetData);
	}
	
	void SetData(GameType gt) {
		if(gt != gameType) {
			gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;
using System.Collections;

public class GameFlowControl : MonoBehaviour 
{
	
	public bool allowPlayerRevives = true;
	
	public GameType gameType;
	
	public GameObject threePrefab;
	public GameObject twoPrefab;
	public GameObject onePrefab;
	public GameObject goPrefab;
	
	public GameObject waveSpawnersPrefab;
	public GameObject pickUpMonitorPrefab;
	
	private bool gameStarted;
	
	private GameObject player;
	private bool startCountDown;

	private GameObject waveSpawner;
	private GameObject pickUpMonitor;
	
	private PlayerControl playerControl;
	
	// returns true if the game has hit the game over state
	private static bool gameOver = false;
	public static bool IsGameOver{
		get{ return gameOver; }
	}
	
	/// <summary>
	/// Returns true when no GameController is found, so scenes without one behave as if play has
	/// begun.
	/// </summary>
	public static bool GameHasStarted {
		get {  
			GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
			if(gameController != null) {
				GameFlowControl gameFlowControl = gameController.GetComponent<GameFlowControl>();
				return gameFlowControl.gameStarted;
			}
			return true;
		}
	}
	// Use this for initialization
	void Start () 
	{
		// Read only to make sure the award manager exists before play starts.
		AwardManager awardMan = AwardManager.instance; // just want to initialize if it's not already done it
		
		gameStarted = false;
		startCountDown = true;
		
		gameOver = false;
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerControl = player.GetComponent<PlayerControl>();
		playerControl.waitingOnCountDown = true;
		playerControl.revivalEnabled = allowPlayerRevives;
		
		// Clears the boss and shield counts and time scale left over from an earlier session,
		// since static values outlive the scene.
		Time.timeScale = 1;
		BossSpawnHandler.BOSS_COUNT = 0;
		AtomicShield.SHIELD_COUNT = 0;
		StickyShield.SHIELD_COUNT = 0;
	}
	
	void OnEnable() {
		Messenger.AddListener("preUnpause", StartResumeCountdown);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("preUnpause", StartResumeCountdown);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown is started from the first Update rather than Start, and startCountDown
		// keeps it from starting twice.
		if(startCountDown)
		{
			Messenger<GameType>.Invoke("GameSessionBegun", gameType);
			StartCoroutine(UpdateCountDown());
			startCountDown = false;
		}
	}

	// go through the trnasition count sequence
	IEnumerator UpdateCountDown()
	{
		Vector3 punchVal = Vector3.one * .5f;
		if(threePrefab != null) {
			Instantiate(threePrefab);
		}
		
		// WaitForSeconds follows scaled time, so this first countdown needs timeScale 1, which
		// Start sets.
		yield return new WaitForSeconds(1);
		
		if(twoPrefab != null) {
			Instantiate(twoPrefab);
		}
		
		yield return new WaitForSeconds(1);
		
		if(onePrefab != null) {
			Instantiate(onePrefab);
		}
		
		yield return new WaitForSeconds(1);
		
		if(goPrefab != null) {
			Instantiate(goPrefab);
		}

		StartGame();
	}
	
	// go through the pause resume transition count sequence
	void StartResumeCountdown() {
		StartCoroutine(UpdateResumeCountDown());
	}		
		
	/// <summary>
	/// Used while resuming from pause, when game time may still be stopped, so each step waits on
	/// real time instead of WaitForSeconds.
	/// </summary>
	IEnumerator UpdateResumeCountDown()
	{
		Vector3 punchVal = Vector3.one * .5f;
		
		float timeToWait = 1f;
		
		// number 3
		if(threePrefab != null) {
			SetupResumePrefab(Instantiate(threePrefab) as GameObject);
		}
		
		float timeToResume = Time.realtimeSinceStartup + timeToWait;
		while(Time.realtimeSinceStartup < timeToResume) {
			yield return 0;
		}
			
		// number 2
		if(twoPrefab != null) {
			SetupResumePrefab(Instantiate(twoPrefab) as GameObject);
		}
		
		timeToResume = Time.realtimeSinceStartup + timeToWait;
		while(Time.realtimeSinceStartup < timeToResume) {
			yield return 0;
		}
		
		// number 1
		if(onePrefab != null) {
			SetupResumePrefab(Instantiate(onePrefab) as GameObject);
		}
		
		timeToResume = Time.realtimeSinceStartup + timeToWait;
		while(Time.realtimeSinceStartup < timeToResume) {
			yield return 0;
		}
			
		// number 'GO!'
		if(goPrefab != null) {	
			SetupResumePrefab(Instantiate(goPrefab) as GameObject);
		}
	}
	
	// sets up a prefab so that it does not interfere with game time
	void SetupResumePrefab(GameObject obj) {
		
		// set tweening elements to time-independent
		GoKitScaleTweenComponent scaleTween = obj.GetComponent<GoKitScaleTweenComponent>();
		if(scaleTween != null) {
			scaleTween.isTimeScaleIndependent = true;
		}
		
		GoKitColorTweenComponent colorTween = obj.GetComponent<GoKitColorTweenComponent>();
		if(colorTween != null) {
			colorTween.isTimeScaleIndependent = true;
		}
		
		DestroyObjectAfterElapsedTime destroyAfterElapsed = obj.GetComponent<DestroyObjectAfterElapsedTime>();
		if(destroyAfterElapsed != null) {
			destroyAfterElapsed.useRealTimescale = true;
		}
		
		GoKitTweenFlowComponent tweenFlow = obj.GetComponent<GoKitTweenFlowComponent>();
		if(tweenFlow != null) {
			tweenFlow.isTimeScaleIndependent = true;

			// The flow is set up again after the flag changes so it runs with the new setting.
			tweenFlow.SetupFlow();
		}
		
	}
	
	void FinishedCountdown()
	{
	}
	
	void StartGame()
	{
		playerControl.waitingOnCountDown = false;
		
		// create a single wave spawner for the game beginning
		GameObject waveSpwnObj = Instantiate(waveSpawnersPrefab) as GameObject;
		waveSpawner = waveSpwnObj;
		
		// and a new PickUpMonitor
		GameObject pickupMonitorObj = Instantiate(pickUpMonitorPrefab) as GameObject;
		pickUpMonitor = pickupMonitorObj;
		
		// destory any other intros
		GameObject[] introObjects = GameObject.FindGameObjectsWithTag("playerIntro");
		foreach(GameObject introObject in introObjects) {
			Destroy(introObject);	
		}
		
		// Set last, so GameHasStarted stays false until the spawners exist and the intros are
		// gone.
		gameStarted = true;
	}
	
	public void EndGame() {
		// reset time just in case
		Time.timeScale = 1;
		TimeManager.timeScale = 1;
		
		BossSpawnHandler.BOSS_COUNT = 0;
		AtomicShield.SHIELD_COUNT = 0;
		StickyShield.SHIELD_COUNT = 0;
		
		// Set before clearing the field, so code running during cleanup already sees IsGameOver as
		// true.
		gameOver = true;
		
		Destroy(waveSpawner);
		DestroyImmediate(pickUpMonitor);
		
		CollisionResolver.Instance.OnEndGame();
		
		ClearPickUps();
		ClearBosses();
		ClearWaveSpawners();
		
		GameObject pauseTrigger = GameObject.FindGameObjectWithTag("pauseTrigger");
		if(pauseTrigger) Destroy(pauseTrigger);
		
		// calculate end game data
		ScoreData scoreData = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
		scoreData.OnEndGame();
		
		// fire the global We Have Ended event that the playerControl  object will listen to to destroy itself
		Messenger.Invoke("GameHasEnded");
		
		// dump this screen out
		ScreenManager.instance.PopScreen();
		
		// check to see if any awards were earned
		if(AwardManager.instance.GetAwardsForTier(gameType, AwardManager.instance.GetCurrentTier(gameType)).Count > 0) {

			// create the awards screen
			AwardScreenLogic.ShowAwardsScreen(2f, gameType);
		}
		else {
			// show the game over screen
			ScreenManager.instance.AddScreen("UI_GameOver", 1f);
		}
	}
	
	void ClearPickUps() {
		
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("pickUp");
		
		foreach(GameObject pickup in pickups) {
			PickUp pu = pickup.GetComponent<PickUp>();
			if(pu != null) {
				pu.Pop();
			}
			else {
				Debug.Log("invalid pick up!: " + pickup.name + " " + pickup.transform.position);
			}
		}
	}
	
	void ClearBosses() {
		GameObject[] bosses = GameObject.FindGameObjectsWithTag("boss");
		
		foreach(GameObject boss in bosses) {
			Destroy(boss);	
		}
	}
	
	/// <summary>
	/// Public and static so any code can clear every tagged spawner, including ones this class did
	/// not create.
	/// </summary>
	public static void ClearWaveSpawners() {
		GameObject[] waveSpawners = GameObject.FindGameObjectsWithTag("enemySpawner");
		
		foreach(GameObject waveSpawner in waveSpawners) {
			Destroy(waveSpawner);	
		}
	}

	public void OnPlayerCrash()
	{
		// this new version currently clears everything out when the player dies, its a better experience IMHO
		waveSpawner.SetActive(false);
		pickUpMonitor.SetActive(false);
		CollisionResolver.Instance.ClearAllEnemies();
		ClearPickUps();
		ClearBosses();
		ClearWaveSpawners();
		
		ComboMonitor.Instance.EndCombo();
	}
	
	public void OnPlayerRevive()
	{
		waveSpawner.SetActive(true);
		pickUpMonitor.SetActive(true);
	}
}

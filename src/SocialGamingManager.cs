/*
 * Wraps the Play Games Services plugin and Flurry analytics behind static calls. The scene
 * instance survives scene loads. In OnEnable it hooks the license and sign-in events and
 * initializes the plugin, then it authenticates in Start. A successful sign-in caches the player
 * name and sets IsSignedin. It then broadcasts the name and each achievement's metadata through
 * Messenger. Score and award calls pass straight to the plugin, with GameLeaderboard values mapped
 * to board IDs.
 */
using UnityEngine;

public class SocialGamingManager : MonoBehaviour {
	public static string LEADERBOARD_CLASSIC = "LEADERBOARD_CLASSIC_ID";
	public static string LEADERBOARD_CODERED = "LEADERBOARD_CODERED_ID";
	public static string LEADERBOARD_CLASSIC_OLDSCHOOL = "LEADERBOARD_CLASSIC_OLDSCHOOL_ID";
	public static string LEADERBOARD_CODERED_OLDSCHOOL = "LEADERBOARD_CODERED_OLDSCHOOL_ID";
	public static string LEADERBOARD_GAMES_PLAYED = "LEADERBOARD_GAMES_PLAYED_ID";
	public static string LEADERBOARD_TIME_PLAYED = "LEADERBOARD_TIME_PLAYED_ID";
	public static string LEADERBOARD_LONGEST_GAME = "LEADERBOARD_LONGEST_GAME_ID";
	public static string LEADERBOARD_BEST_COMBO = "LEADERBOARD_BEST_COMBO_ID";
	public static string LEADERBOARD_MOST_TRICKS_IN_A_GAME = "LEADERBOARD_MOST_TRICKS_ID";
	public static string AWARD_SEEK_HELP = "AWARD_SEEK_HELP_ID";
	public static string AWARD_DONT_QUIT = "AWARD_DONT_QUIT_ID";
	public static string AWARD_PATIENCE = "AWARD_PATIENCE_ID";
	public static string AWARD_CULPRITS = "AWARD_CULPRITS_ID";
	public static string AWARD_BACK_TO_NORMAL = "AWARD_BACK_TO_NORMAL_ID";

	/// <summary>
	/// Static, so all callers share one sign-in state; the code here only ever sets it to true.
	/// </summary>
	private static bool _isSignedin = false;
	public static bool IsSignedin { get { return _isSignedin; } }

	private static string _localPlayerName;
	public static string LocalPlayerName { get { return _localPlayerName; } }
	void Start(){
		DontDestroyOnLoad(gameObject);
		SignPlayerIn();
	}
	/// <summary>
	/// Called from Start; being static, it can also be called without a reference to the instance.
	/// </summary>
	public static void SignPlayerIn(){
			PlayGameServices.setAchievementToastSettings(GPGToastPlacement.TopLeft, 50);
			PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.TopLeft, 50);
		PlayGameServices.authenticate();
	}
	/// <summary>
	/// Handlers are attached before init and authenticate run, so the sign-in result reaches
	/// OnLocalPlayerAuthenticated; OnDisable detaches the same two.
	/// </summary>
	void OnEnable(){
		GPGManager.licenseCheckFailedEvent += OnLicenceCheckFailed;
		GPGManager.authenticationSucceededEvent += OnLocalPlayerAuthenticated;

		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
	}
	void OnDisable(){
		GPGManager.authenticationSucceededEvent -= OnLocalPlayerAuthenticated;
		GPGManager.licenseCheckFailedEvent -= OnLicenceCheckFailed;
	}

	/// <summary>
	/// The string parameter is not used. Listeners of "playerSignedIn" get the name first, then
	/// "AchievementLoaded" fires once per achievement returned by the plugin.
	/// </summary>
	void OnLocalPlayerAuthenticated(string param){
		_localPlayerName = PlayGameServices.getLocalPlayerInfo().name;
		_isSignedin = true;
		Messenger<string>.Invoke("playerSignedIn", _localPlayerName);
		var achievementList = PlayGameServices.getAllAchievementMetadata();
		AchievementsLoaded(achievementList);
	}

	/// <summary>
	/// Only logs; nothing else here reacts to a failed license check.
	/// </summary>
	void OnLicenceCheckFailed(){
		Debug.Log("LVL Failed");
	}
	/// <summary>
	/// The score widens from int to long for the plugin; a board without a mapping sends an empty
	/// ID.
	/// </summary>
	public static void SubmitScore(GameLeaderboard board, int score){
		var id = GetLeaderboardID(board);
		PlayGameServices.submitScore(id, (long)score);
	}

	/// <summary>
	/// deltaProgress is added to the achievement's current progress rather than set as a total.
	/// </summary>
	public static void SubmitAwardData(string awardID, int deltaProgress){
		PlayGameServices.incrementAchievement(awardID, deltaProgress);
	}

	/// <summary>
	/// Unlocks without a toast; the overload below lets the caller choose.
	/// </summary>
	public static void UnlockAwardData(string awardID){
		PlayGameServices.unlockAchievement(awardID, false);
	}
	public static void UnlockAwardData(string awardID, bool showToast){
		PlayGameServices.unlockAchievement(awardID, showToast);
	}
	/// <summary>
	/// Any GameLeaderboard value without a case here returns string.Empty.
	/// </summary>
	static string GetLeaderboardID(GameLeaderboard board){
		string id = string.Empty;
		switch(board){
			case GameLeaderboard.Classic :
				id = LEADERBOARD_CLASSIC;
			break;
			case GameLeaderboard.CodeRed :
				id = LEADERBOARD_CODERED;
			break;
			case GameLeaderboard.TotalGamesPlayed :
				id = LEADERBOARD_GAMES_PLAYED;
			break;
			case GameLeaderboard.TotalTimePlayed :
				id = LEADERBOARD_TIME_PLAYED;
			break;
			case GameLeaderboard.LongestGame :
				id = LEADERBOARD_LONGEST_GAME;
			break;
			case GameLeaderboard.BestCombo :
				id = LEADERBOARD_BEST_COMBO;
			break;
			case GameLeaderboard.MostTricks :
				id = LEADERBOARD_MOST_TRICKS_IN_A_GAME;
			break;
			case GameLeaderboard.ClassicOldSchool :
				id = LEADERBOARD_CLASSIC_OLDSCHOOL;
			break;
			case GameLeaderboard.CodeRedOldSchool :
				id = LEADERBOARD_CODERED_OLDSCHOOL;
			break;
		}
		return id;
	}
	/// <summary>
	/// Takes a raw board ID rather than a GameLeaderboard, and builds a new ScoreRetriever on each
	/// call.
	/// </summary>
	public ScoreRetriever RetrieveLeaderboard(string leaderboardID){
		return new ScoreRetriever(leaderboardID);
	}
	/// <summary>
	/// Opens the all-time view of one board; the overload without arguments opens the list of all
	/// boards.
	/// </summary>
	public static void ShowLeaderboards(GameLeaderboard board){
		var id = GetLeaderboardID(board);
		PlayGameServices.showLeaderboard(id, GPGLeaderboardTimeScope.AllTime);
	}

	public static void ShowLeaderboards(){
		PlayGameServices.showLeaderboards();
	}

	public static void ShowAchievements(){
		PlayGameServices.showAchievements();
	}

	public static void ResetAchievements(){
	}

	void AchievementsLoaded(System.Collections.Generic.List<GPGAchievementMetadata> achievements){
		foreach(var award in achievements){
			Messenger<GPGAchievementMetadata>.Invoke("AchievementLoaded", award);
		}
	}
	
	public static void IssueScoreChallenge(string boardID, long score, string[] playerIDs, string message){
	}

	/// <summary>
	/// isTimed is passed to Flurry unchanged.
	/// </summary>
	public static void logEvent(string eventName, bool isTimed = false){
		FlurryAndroid.logEvent(eventName, isTimed);
	}
	
	public static void logEventWithParameters(string eventName, System.Collections.Generic.Dictionary<string, string> parameters, bool isTimed = false) {
		FlurryAndroid.logEvent(eventName, parameters, isTimed);
	}
	
	/// <summary>
	/// Starts the Flurry session with the given key and both extra flags off.
	/// </summary>
	public static void startSession(string apiKey){
		FlurryAndroid.onStartSession(apiKey, false, false);
	}

}

/*
 * Fills the awards button on the game-over screen each time it is enabled. It reads the game type
 * from the ScoreData on the object tagged "scoreKeeper", shows unlocked and total award counts,
 * and shows the icon for Classic or CodeRed. A click opens the achievements view.
 */
using UnityEngine;

public class GameOverAwardsButton : MonoBehaviour {

    public UILabel statusText;
    public GameObject classicObject;
    public GameObject redObject;

	void Start () {
		
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        SocialGamingManager.ShowAchievements();
    }

    void OnEnable()
    {
        GameObject scoreKeeper = GameObject.FindGameObjectWithTag("scoreKeeper");
        // Without a tagged scoreKeeper, the label and icons keep their previous state.
        if (scoreKeeper != null)
        {
            ScoreData sd = scoreKeeper.GetComponent<ScoreData>();
            GameType modeType = sd.BoardModel.gameTypeLeaderboard;
            // Produces text such as "7 / 20".
            statusText.text = AwardManager.instance.GetTotalUnlockedAwards(modeType) + " / " + AwardManager.instance.GetTotalAwards(modeType);

            // Both icons are hidden first, so a mode other than Classic or CodeRed shows neither.
            classicObject.SetActive(false);
            redObject.SetActive(false);
            if (modeType == GameType.Classic)
            {
                classicObject.SetActive(true);
            }
            else if (modeType == GameType.CodeRed)
            {
                redObject.SetActive(true);
            }
        }
    }
}

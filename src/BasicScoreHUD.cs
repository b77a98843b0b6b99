/*
 * Keeps the in-game HUD labels in step with string messages and lays out dependent labels
 * horizontally from the measured width of printed text. Score messages only set the score text.
 * Combo messages set the multiplier text and move the points label to its right. Highscore and
 * name messages place the name label left of the highscore, then the crown left of the name. After
 * an unpause every measurement is redone, because the glyph sizes may have changed.
 */
using UnityEngine;

public class BasicScoreHUD : MonoBehaviour {

    public UILabel highscoreLabel;
    public UILabel multiplierLabel;
    public UILabel scoreLabel;
    public UILabel ptsLabel;
    public UILabel topScoreNameLabel;
    public GameObject crownImage;

    void Start () {
		// Each listener added here has a matching removal in OnDestroy.
		Messenger<string>.AddListener("currentScore", OnScoreUpdate);
        Messenger<string>.AddListener("currentCombo", OnMultiplierUpdate);
        Messenger<string>.AddListener("highscore", OnHighscoreUpdate);
        Messenger<string>.AddListener("setHighScoreName", OnHighscoreNameUpdate);
        Messenger.AddListener("GameUnpaused", OnUnpause);

        //call start up score data functions
        OnMultiplierUpdate("1");
        OnScoreUpdate("0");

        // Runs even before any highscore message, using whatever text the labels already hold.
        SetupHighScoreNamePosition();
	}

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("currentCombo", OnMultiplierUpdate);
        Messenger<string>.RemoveListener("highscore", OnHighscoreUpdate);
        Messenger<string>.RemoveListener("currentScore", OnScoreUpdate);
        Messenger<string>.RemoveListener("setHighScoreName", OnHighscoreNameUpdate);
        Messenger.RemoveListener("GameUnpaused", OnUnpause);
    }

    private void OnUnpause()
    {
        //when sprite sheet changes there can be actual changes to the size of the characters
        //need to account for this
        SetupMultiplierPosition();
        SetupHighScoreNamePosition();
    }

    private void OnHighscoreNameUpdate(string scorerName)
    {
        topScoreNameLabel.text = scorerName;
        SetupHighScoreNamePosition();
    }

    private void OnHighscoreUpdate(string highscore)
    {
        highscoreLabel.text = highscore;
        SetupHighScoreNamePosition();
    }

    private void SetupHighScoreNamePosition()
    {
        Vector3 highscoreStartPosition = highscoreLabel.gameObject.transform.localPosition;
        // The printed size is in font units, so it is scaled by the label's local x scale to match
        // local positions.
        Vector2 highscoreStartSize = highscoreLabel.font.CalculatePrintedSize(highscoreLabel.text, true, UIFont.SymbolStyle.Uncolored);
        highscoreStartSize.x = highscoreStartSize.x * highscoreLabel.gameObject.transform.localScale.x;
        // The name's x is set 5 units plus the scaled highscore width to the left of the
        // highscore's x; with the highscore at x 200 and a width of 40 the name goes to 155.
        float startPos = highscoreStartPosition.x - 5 - highscoreStartSize.x;

        Vector3 namePosition = topScoreNameLabel.transform.localPosition;
        namePosition.x = startPos;
        topScoreNameLabel.transform.localPosition = namePosition;

        // The crown depends on the name's new position, so it must be placed after the name.
        SetupCrownImage();
    }

    private void SetupCrownImage()
    {
        Vector3 scoreNamePosition = topScoreNameLabel.gameObject.transform.localPosition;
        Vector2 nameTextSize = topScoreNameLabel.font.CalculatePrintedSize(topScoreNameLabel.text, true, UIFont.SymbolStyle.Uncolored);
        nameTextSize.x = nameTextSize.x * topScoreNameLabel.gameObject.transform.localScale.x;
        Vector3 crownPosition = crownImage.transform.localPosition;
        // Same pattern one step further left: a name at x 155 with a scaled width of 60 puts the
        // crown at 90.
        crownPosition.x = scoreNamePosition.x - nameTextSize.x - 5;
        crownImage.transform.localPosition = crownPosition;
    }

    private void OnScoreUpdate(string score)
    {
        scoreLabel.text = score;
    }

    private void OnMultiplierUpdate(string multiplier)
    {
        // The " = " prefix is part of the measured text, so it counts toward the width used for
        // the points label.
        multiplierLabel.text = " = " + multiplier;
        SetupMultiplierPosition();
    }

    private void SetupMultiplierPosition()
    {
        GameObject destationObject = multiplierLabel.gameObject;

        //set position per new values
        Vector2 multSize = multiplierLabel.font.CalculatePrintedSize(multiplierLabel.text, true, UIFont.SymbolStyle.Uncolored);
        multSize.x = multSize.x * destationObject.transform.localScale.x;
        // Zeroing y keeps the offset horizontal. A multiplier at (100, 0) with a scaled width of
        // 30 puts the points label at (135, 2) after the fixed (5, 2) gap.
        multSize.y = 0.0f;
        Vector3 newPosition = destationObject.transform.localPosition + (Vector3)multSize + new Vector3(5, 2, 0);

        ptsLabel.gameObject.transform.localPosition = newPosition;
    }

    void Update () {
	
	}
}

/*
 * Shows elapsed play time as m:ss when the pause screen starts, and 0:00 when no scoreKeeper
 * exists.
 */
using UnityEngine;

public class PauseScreenData : MonoBehaviour {

    public UILabel pauseLabel;

    void Start()
    {
        GameObject scoreKeeper = GameObject.FindGameObjectWithTag("scoreKeeper");
        int elapsed = 0;
        if (scoreKeeper != null)
        {
            ScoreData sd = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
            elapsed = (int)sd.elapsedTime;
        }

        // Integer division gives whole minutes: 75 seconds shows "1:15".
        pauseLabel.text = string.Format("{0:0}:{1:00}", Mathf.Floor(elapsed / 60), elapsed % 60);
    }

	void Update () {
	
	}
}

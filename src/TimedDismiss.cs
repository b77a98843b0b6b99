using UnityEngine;

/// <summary>
/// Exits the GameScreen on this object once delay seconds of unscaled time have passed, using its
/// own IndependentTimeScale component. It then disables itself, so ExitScreen is called only once.
/// </summary>
public class TimedDismiss : MonoBehaviour {

    public float delay;
    private GameScreen _screen;
    private IndependentTimeScale _timeScaler;

    private float _timeLeft;

	// Use this for initialization
	void Start () {
        _timeScaler = gameObject.AddComponent<IndependentTimeScale>();
        _screen = gameObject.GetComponent<GameScreen>();
        _timeLeft = delay;
	}

    void Dismiss()
    {
        _screen.ExitScreen();
        enabled = false;
    }

    void Update()
    {
        _timeLeft -= _timeScaler.realTimeDelta;

        if (_timeLeft < 0.0f)
        {
            Dismiss();
        }
    }
}

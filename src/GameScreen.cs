/*
 * Drives one UI screen through its transition states, timed on the screen manager's unscaled
 * clock. SetState broadcasts TransitionIn or TransitionOut to the components below it and starts a
 * countdown, whose length was asked of those components in Start. Update finishes the countdown
 * and announces FinishedTransitionOn or FinishedTransitionOff through Messenger. A screen that
 * finishes going off is deactivated; if it is exiting, it is also marked Dead and removed by the
 * manager.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/GameScreen")]
public class GameScreen : MonoBehaviour
{
    public bool isPopUp;
    [HideInInspector]
    public bool isCovered;

    [HideInInspector]
    public string screenName = string.Empty;

    private float timeLeft;

    private ScreenState _state;
    public ScreenState State
    {
        get
        {
            return _state;
        }
    }

    private bool _isExiting;
    public bool IsExiting
    {
        get
        {
            return _isExiting;
        }
    }

    /// <summary>
    /// Both stay zero until Start runs.
    /// </summary>
    private float _transOnTime;
    private float _transOffTime;

    void Awake()
    {
        _state = ScreenState.OffScreen;
    }

	// Use this for initialization
	void Start ()
    {
        _transOnTime = CalculateTransOnTime();
        _transOffTime = CalculateTransOffTime();
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(_state == ScreenState.TransOn)
        {
            timeLeft -= ScreenManager.instance.realTimeDelta;
            if(timeLeft <= 0.0f)
            {
                OnFinishTransitionOn();
                _state = ScreenState.Active;
            }
        }

        if(_state == ScreenState.TransOff)
        {
            timeLeft -= ScreenManager.instance.realTimeDelta;
            if(timeLeft <= 0.0f)
            {
                OnFinishTransitionOff();
                _state = ScreenState.OffScreen;
                // Deactivation comes first, so a covered screen stops updating until
                // TransitionCoveredScreens activates it again.
                gameObject.SetActive(false);

                if(_isExiting)
                {
                    _state = ScreenState.Dead;
                    ScreenManager.instance.RemoveScreen(this.gameObject, false);
                }
            }
        }
    }

    public void SetState(ScreenState state)
    {
        // Once ExitScreen has been called, every later state change is refused, so an exit cannot
        // be reversed.
        if(_state == state || _isExiting)
        {
            return;
        }

        // Widgets are reset to their start pose only when the screen comes on from fully off, not
        // when it reverses a transition off that is still running.
        if(_state == ScreenState.OffScreen && state == ScreenState.TransOn)
        {
            ResetScreenTransforms(this.gameObject);
        }

        _state = state;
        if(_state == ScreenState.TransOn)
        {
            TransitionWidgetsOn(this.gameObject);
            timeLeft = _transOnTime;
        }
        else if(_state == ScreenState.TransOff)
        {
            TransitionWidgetsOff(this.gameObject);
            timeLeft = _transOffTime;
        }
    }

    public void LoadContent()
    {
    }

    public void OnAdd()
    {
    }

    public void ExitScreen()
    {
        // The state change must come before _isExiting is set, because SetState refuses all
        // changes once the screen is exiting.
        SetState(ScreenState.TransOff);

        _isExiting = true;

        // Uncovers the screens beneath, so they transition back on while this one leaves.
        ScreenManager.instance.TransitionCoveredScreens(this.gameObject);

        Messenger<GameScreen>.Invoke("exitingGameScreen", this);
    }

    private float CalculateTransOnTime()
    {
        TransitionTimeArgs args = new TransitionTimeArgs();
        // Receivers write into args.time. If nothing receives the message, the time stays zero and
        // the transition finishes on the next Update.
        gameObject.BroadcastMessage("GetTransitionInTime", args, SendMessageOptions.DontRequireReceiver);
        return args.time;
    }

    private float CalculateTransOffTime()
    {
        TransitionTimeArgs args = new TransitionTimeArgs();
        gameObject.BroadcastMessage("GetTransitionOutTime", args, SendMessageOptions.DontRequireReceiver);
        return args.time;
    }

    private void OnFinishTransitionOff()
    {
        Messenger<GameObject>.Invoke("FinishedTransitionOff", gameObject);
    }

    private void OnFinishTransitionOn()
    {
        Messenger<GameObject>.Invoke("FinishedTransitionOn", gameObject);
    }

    private void ResetScreenTransforms(GameObject parent)
    {
        parent.BroadcastMessage("ResetTransitionTransform", SendMessageOptions.DontRequireReceiver);
    }

    private void TransitionWidgetsOn(GameObject parent)
    {
        parent.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
    }

    private void TransitionWidgetsOff(GameObject parent)
    {
        parent.BroadcastMessage("TransitionOut", SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * Serves as the base for widget transitions: it tracks whether the widget is on or off screen, and
 * subclasses supply the motion and its length. TransitionIn and TransitionOut flip that state, run
 * the start hook at once and set a flag. The next Update clears the flag and calls the
 * _TransitionIn or _TransitionOut override. The time queries fold each widget's duration into a
 * shared args object, keeping the largest.
 */
using UnityEngine;

public class WidgetBaseTransition : MonoBehaviour {

	public bool transitionInEnabled;
	public bool transitionOutEnabled;

    private bool _transitioningIn;
    private bool _transitioningOut;
    private bool _offScreen;
    private bool _onScreen;

    private Vector3 _origPosition;
    private Vector3 _origScale = Vector3.one;
    private Quaternion _origRotation = Quaternion.identity;

    void Awake()
    {
        // Widgets start off screen, so TransitionOut does nothing until a TransitionIn has
        // succeeded.
        _offScreen = true;
        _onScreen = false;

        // Captured in Awake, before any transition moves the object, so ResetTransitionTransform
        // restores the authored transform.
        _origPosition = gameObject.transform.localPosition;
        _origScale = gameObject.transform.localScale;
        _origRotation = gameObject.transform.localRotation;
    }

    virtual protected void Start()
    {
    }

    void Update()
    {
        if (_transitioningIn)
        {
            _transitioningIn = false;
            _TransitionIn();
        }
        if (_transitioningOut)
        {
            _transitioningOut = false;
            _TransitionOut();
        }
    }

    public void TransitionIn()
    {
        // A call while already on screen, or with transitions in disabled, changes nothing, so
        // each off-to-on change starts one transition.
        if (transitionInEnabled && _offScreen)
        {
            _offScreen = false;
            _onScreen = true;

            _transitioningIn = true;

            OnTransitionInStart();
        }
    }

    public void TransitionOut()
    {
        if (transitionOutEnabled && _onScreen)
        {
            _onScreen = false;
            _offScreen = true;

            _transitioningOut = true;

            OnTransitionOutStart();
        }
    }

    public void GetTransitionInTime(TransitionTimeArgs args)
    {
        if (transitionInEnabled)
        {
            float time = _GetTransInTime();
            // Keeps the maximum. If args.time is 0.5 and this widget reports 1.2, args.time
            // becomes 1.2; a widget reporting 0.3 leaves it at 0.5.
            if (time > args.time)
            {
                args.time = time;
            }
        }
    }

    public void GetTransitionOutTime(TransitionTimeArgs args)
    {
        if (transitionOutEnabled)
        {
            float time = _GetTransOutTime();
            if (time > args.time)
            {
                args.time = time;
            }
        }
    }

    public void ResetTransitionTransform()
    {
        gameObject.transform.localPosition = _origPosition;
        gameObject.transform.localRotation = _origRotation;
        gameObject.transform.localScale = _origScale;
    }

    protected virtual float _GetTransInTime()
    {
        return 0;
    }

    protected virtual float _GetTransOutTime()
    {
        return 0;
    }

    protected virtual void OnTransitionInStart()
    {
    }

    protected virtual void OnTransitionOutStart()
    {
    }

    protected virtual void _TransitionOut()
    {
    }

    protected virtual void _TransitionIn()
    {
    }

    
}

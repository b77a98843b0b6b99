/*
 * Combines position, scale, alpha and canned-clip transitions in one component, each switched on
 * by its own flags. TransitionIn snaps the position, and the scale when asked, then sets a flag.
 * The next Update runs _TransitionIn, which plays the in clip or starts the position and scale
 * tweens, then starts any alpha tween separately. TransitionOut only sets a flag, handled the same
 * way. No on- or off-screen state is kept, so each call restarts the tweens, and none of them sets
 * ignoretimescale.
 */
using UnityEngine;

public class WidgetTransition : MonoBehaviour
{
    //position
    public bool transInPositionEnabled;
    /// <summary>
    /// Delays are in seconds and passed to iTween, which waits that long before a tween and its
    /// onstart callback begin.
    /// </summary>
    public float positionInDelay;
    public Vector3 transInStartPosition;
    public Vector3 transInEndPosition;

    public bool transOutPositionEnabled;
    public float positionOutDelay;
    public Vector3 transOutStartPosition;
    public Vector3 transOutEndPosition;

    //scale
    public bool transInScaleEnabled;
    /// <summary>
    /// Only read for the in direction, and only with transInScaleEnabled. The out scale tween gets
    /// its start scale from OnStartScaleOut instead.
    /// </summary>
    public bool initializeAtStartScale;
    public float scaleInDelay;
    
    public bool transOutScaleEnabled;
    public float scaleOutDelay;
    
    //rotation
    public bool transInRotationEnabled;
    public float rotationInDelay;
    public float transInStartRotation;
    public float transInEndRotation;

    public bool transOutRotationEnabled;
    public float rotationOutDelay;
    public float transOutStartRotation;
    public float transOutEndRotation;

    //alpha
    public bool transInAlphaEnabled;
    public float alphaInDelay;
    
    public bool transOutAlphaEnabled;
    public float alphaOutDelay;
    
    //other
    public bool useCannedTransitionInAnimation;
    public bool useCannedTransitionOutAnimation;
    public AnimationClip transInAnim;
    public AnimationClip transOutAnim;

    private Animation transCannedAnimation;

    /// <summary>
    /// The public calls set these and the next Update consumes them, so work starts a frame later
    /// and several calls in one frame produce one run.
    /// </summary>
    private bool _transitioningIn;
    private bool _transitioningOut;

    //helpers
    private UIPanel _alphaPanel;

    #region Position
    
    public float positionInTime = 1f;
    public iTween.EaseType positionInEaseType = iTween.EaseType.easeOutCubic;

    
    public float positionOutTime = 1f;
    public iTween.EaseType positionOutEaseType = iTween.EaseType.easeOutCubic;
    #endregion
    
    #region Scale
    public float scaleInTime = 1f;
    
    public Vector3 transInStartScale = Vector3.one;
    public Vector3 transInEndScale = Vector3.one;
    public iTween.EaseType scaleInEaseType = iTween.EaseType.easeOutCubic;
    
    
    public float scaleOutTime = 1f;

    public Vector3 transOutStartScale = Vector3.one;
    public Vector3 transOutEndScale = Vector3.one;
    public iTween.EaseType scaleOutEaseType = iTween.EaseType.easeOutCubic;
    
    #endregion
    
    #region Rotation
    public float rotationInTime = 1f;
    public iTween.EaseType rotationInEaseType = iTween.EaseType.easeOutCubic;
    
    
    public float rotationOutTime = 1f;
    public iTween.EaseType rotationOutEaseType = iTween.EaseType.easeOutCubic;
    
    #endregion
    
    #region Alpha
    public float alphaInTime = 1f;
    /// <summary>
    /// Start and end both default to 1, so enabling alpha without setting them tweens from 1 to 1
    /// and changes nothing.
    /// </summary>
    public float alphaInStart = 1f;
    public float alphaInEnd = 1f;
    
    public float alphaOutTime = 1f;
    public float alphaOutStart = 1f;
    public float alphaOutEnd = 1f;
    #endregion
    
    
    void Start()
    {
        transCannedAnimation = gameObject.animation;

        if (transInAlphaEnabled || transOutAlphaEnabled)
        {
            _alphaPanel = gameObject.GetComponent<UIPanel>();
        }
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
        _transitioningIn = true;

        if (transInPositionEnabled)
        {
            // Snapped right away so the widget waits at its start position for the frame before
            // Update starts the tween.
            gameObject.transform.localPosition = transInStartPosition;
        }

        if (transInScaleEnabled && initializeAtStartScale)
        {
            gameObject.transform.localScale = transInStartScale;
        }
    }

    private void _TransitionIn()
    {
        if (useCannedTransitionInAnimation)
        {
            Debug.Log("transition in");
            transCannedAnimation.Play(transInAnim.name);
        }
        else
        {
            if (transInPositionEnabled)
            {
                gameObject.transform.localPosition = transInStartPosition;
                
                // The in start position is applied here and again by OnStartPositionIn when the
                // tween begins after positionInDelay.
                iTween.MoveTo(gameObject, 
                                iTween.Hash(
                                    "position", transInEndPosition,
                                    "isLocal", true,
                                    "easetype", positionInEaseType,
                                    "time", positionInTime,
                                    "delay", positionInDelay,
                                    "onstart", "OnStartPositionIn",
                                    "onstarttarget", gameObject));
            }
            if (transInScaleEnabled)
            {
                if (initializeAtStartScale)
                {
                    gameObject.transform.localScale = transInStartScale;
                }
                
                iTween.ScaleTo(gameObject, iTween.Hash(
                                    "scale", transInEndScale,
                                    "easetype", scaleInEaseType,
                                    "time", scaleInTime,
                                    "delay", scaleInDelay,
                                    "onstart", "OnStartScaleIn",
                                    "onstarttarget", gameObject));
            }
            if (transInRotationEnabled)
            {

            }
        }

        if (transInAlphaEnabled)
        {
            // ValueTo interpolates a float from alphaInStart to alphaInEnd and passes each value
            // to UpdateAlpha, for example 0 to 1 over the default 1 second.
            iTween.ValueTo(gameObject, 
                            iTween.Hash("from", alphaInStart, 
                                        "to", alphaInEnd, 
                                        "time", alphaInTime,
                                        "delay", alphaInDelay,
                                        "onupdate", "UpdateAlpha",
                                        "onupdatetarget", gameObject));
        }
    }

    public void TransitionOut()
    {
        // Unlike TransitionIn, nothing snaps here; out start values arrive only through the
        // onstart callbacks once each delay ends.
        _transitioningOut = true;
    }

    private void _TransitionOut()
    {
        if (useCannedTransitionOutAnimation)
        {
            transCannedAnimation.Play(transOutAnim.name);
        }
        else
        {
            if (transOutPositionEnabled)
            {
				// The move begins from wherever the widget is; OnStartPositionOut jumps it to
				// transOutStartPosition when the delay ends.
				iTween.MoveTo(gameObject,
                                    iTween.Hash(
                                        "position", transOutEndPosition,
                                        "isLocal", true,
                                        "easetype", positionOutEaseType,
                                        "time", positionOutTime,
                                        "delay", positionOutDelay,
                                        "onstart", "OnStartPositionOut",
                                        "onstarttarget", gameObject));
            }
            if (transOutScaleEnabled)
            {
				iTween.ScaleTo(gameObject, iTween.Hash(
                                        "scale", transOutEndScale,
                                        "easetype", scaleOutEaseType,
                                        "time", scaleOutTime,
                                        "delay", scaleOutDelay,
                                        "onstart", "OnStartScaleOut",
                                        "onstarttarget", gameObject));
            }
            if (transOutRotationEnabled)
            {

            }
        }
        // The out alpha tween runs whether or not a canned out clip plays.
        if (transOutAlphaEnabled)
        {
            iTween.ValueTo(gameObject, 
                            iTween.Hash("from", alphaOutStart, 
                                        "to", alphaOutEnd, 
                                        "time", alphaOutTime,
                                        "delay", alphaOutDelay,
                                        "onupdate", "UpdateAlpha",
                                        "onupdatetarget", gameObject));
        }
    }

    private void UpdateAlpha(float val)
    {
        // iTween calls this on every alpha tween update with the current interpolated value.
        _alphaPanel.alpha = val;
    }

    private void OnStartScaleIn()
    {
        gameObject.transform.localScale = transInStartScale;
    }

    private void OnStartPositionIn()
    {
        gameObject.transform.localPosition = transInStartPosition;
    }

    private void OnStartRotationIn()
    {
    }

    private void OnStartScaleOut()
    {
        gameObject.transform.localScale = transOutStartScale;
    }

    private void OnStartPositionOut()
    {
        gameObject.transform.localPosition = transOutStartPosition;
    }

    private void OnStartRotationOut()
    {
    }
}

/*
 * Alpha fade transition for a widget that has a UIPanel. On transition in and out, it tweens the
 * panel's alpha between the set start and end values with iTween on unscaled time, after the set
 * delay. It reports delay plus tween time as its transition durations, which GameScreen gathers to
 * time its states.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/AlphaTransition")]
public class WidgetAlphaTransition : WidgetBaseTransition
{
    public float alphaInTime = 1.0f;
    public float alphaInDelay;
    /// <summary>
    /// Every start and end value defaults to 1, so the panel stays fully opaque until the values
    /// are set.
    /// </summary>
    public float alphaInStart = 1.0f;
    public float alphaInEnd = 1.0f;

    public float alphaOutTime = 1.0f;
    public float alphaOutDelay;
    public float alphaOutStart = 1.0f;
    public float alphaOutEnd = 1.0f;

    private UIPanel _alphaPanel;

    protected override void Start()
    {
        base.Start();

        if(transitionInEnabled || transitionOutEnabled)
        {
            _alphaPanel = gameObject.GetComponent<UIPanel>();
        }
    }

    protected override void OnTransitionInStart()
    {
        // The panel is looked up again in case a transition starts before Start has run.
        if (_alphaPanel == null)
        {
            if (transitionInEnabled || transitionOutEnabled)
            {
                _alphaPanel = gameObject.GetComponent<UIPanel>();
            }
        }

        // Snapping to the start alpha keeps a widget with alphaInStart 0 hidden through
        // alphaInDelay.
        UpdateAlpha(alphaInStart);
    }

    protected override void _TransitionIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaInStart, "to", alphaInEnd, "time", alphaInTime, "delay", alphaInDelay, "onupdate", "UpdateAlpha", "onupdatetarget", gameObject, "ignoretimescale", true));
    }

    protected override void _TransitionOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaOutStart, "to", alphaOutEnd, "time", alphaOutTime, "delay", alphaOutDelay, "onupdate", "UpdateAlpha", "onupdatetarget", gameObject, "ignoretimescale", true));
    }

    private void UpdateAlpha(float val)
    {
        _alphaPanel.alpha = val;
    }

    protected override float _GetTransInTime()
    {
        // Example: a delay of 0.25 with a time of 1 reports 1.25 seconds.
        return alphaInDelay + alphaInTime;
    }

    protected override float _GetTransOutTime()
    {
        return alphaOutDelay + alphaOutTime;
    }
}

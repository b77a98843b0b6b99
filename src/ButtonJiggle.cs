using UnityEngine;

/// <summary>
/// Scales a target when hovered or pressed, relative to the scale captured on first start.
/// </summary>
public class ButtonJiggle : MonoBehaviour
{
    public float duration = 0.2f;
    public GoEaseType easingType = GoEaseType.SineInOut;

    /// <summary>
    /// Transform to tween. If none specified, the button's transform is used.
    /// </summary>

    public Transform tweenTarget;

    /// <summary>
    /// Vector3 scale to apply when the mouse hovers over the button.
    /// </summary>

    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// Vector3 scale to apply when the button gets pressed.
    /// </summary>

    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

    Vector3 mScale;
    bool mStarted = false;
    bool mHighlighted = false;

    void Start()
    {
        // Start may run early from OnPress or OnHover, so the base scale is captured once.
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null) tweenTarget = transform;
            mScale = tweenTarget.localScale;
        }
    }

    void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }

    void OnDisable()
    {
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted) Start();

            // On release it returns to hover scale if still highlighted, else to the base scale.
            Go.to(tweenTarget, duration, new GoTweenConfig().scale(isPressed ? Vector3.Scale(mScale, pressed) : UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale, false).setEaseType(easingType));
        }
    }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!mStarted) Start();

            Go.to(tweenTarget, duration, new GoTweenConfig().scale(isOver ? Vector3.Scale(mScale, hover) : mScale, false).setEaseType(easingType));

            mHighlighted = isOver;
        }
    }
}

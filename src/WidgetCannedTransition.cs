/*
 * Plays one clip on the object's Animation for transition in and another for transition out, and
 * reports each clip's length as its duration. The in clip starts right away in the start hook; the
 * out clip waits for the next Update.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/CannedTransition")]
public class WidgetCannedTransition : WidgetBaseTransition
{
    public AnimationClip transInAnim;
    public AnimationClip transOutAnim;

    private Animation transCannedAnimation;


    protected override void Start()
    {
        base.Start();
        transCannedAnimation = gameObject.animation;
    }

    protected override void OnTransitionInStart()
    {
        // Fetched again here in case TransitionIn arrives before Start has cached the component.
        if (transCannedAnimation == null)
        {
            transCannedAnimation = gameObject.animation;
        }

        transCannedAnimation.Play(transInAnim.name);
    }

    protected override void _TransitionIn()
    {
    }

	protected override void _TransitionOut()
	{
		transCannedAnimation.Play(transOutAnim.name);
	}

    protected override float _GetTransInTime()
    {
        return transInAnim.length;
    }

    protected override float _GetTransOutTime()
    {
        return transOutAnim.length;
    }
}

/*
 * Fades a game object and its tk2d sprites in or out over half a second by tweening the
 * CurrentColor property with the Go tween library. Each tween step goes through the property
 * setter, which copies only the alpha onto the object's own sprite and every child sprite. FadeIn
 * activates the object before tweening to opaque, and FadeOut tweens to transparent and
 * deactivates the object in its completion callback. The _visible flag turns repeated calls in the
 * same direction into no-ops.
 */
using UnityEngine;

public class BGFadeListener : MonoBehaviour 
{
    //color property for tweening
    private Color currentColor = Color.white;
    public Color CurrentColor
    {
        get { return currentColor; }
        // The setter is what the tween drives, so every intermediate value is pushed straight to
        // the sprites.
        set { currentColor = value; ChangeChildrenColors(); }
    }

	void Start ()
	{
	    
	}

	void Update ()
	{
	    
	}

    public void FadeIn()
    {
        // Already shown, or fading in, so no second tween is started.
        if (_visible) return;

        _visible = true;

        // A finished fade-out deactivated the object, so it must be active again before the tween
        // can be seen.
        gameObject.SetActive(true);

        ColorTweenProperty prop = new ColorTweenProperty("CurrentColor", new Color(1, 1, 1, 1), false);

        GoTweenConfig config = new GoTweenConfig();
        config.addTweenProperty(prop);

        GoTween tween = new GoTween(this, .5f, config, null);
        Go.addTween(tween);
    }

    public void FadeOut()
    {
        if (!_visible) return;

        _visible = false;

        ColorTweenProperty prop = new ColorTweenProperty("CurrentColor", new Color(1, 1, 1, 0), false);

        GoTweenConfig config = new GoTweenConfig();
        config.addTweenProperty(prop);

        // FinishedFadeOut runs only when this tween completes, which is when deactivation happens.
        GoTween tween = new GoTween(this, .5f, config, FinishedFadeOut);
        Go.addTween(tween);
    }

    private bool _visible = true;

    private void FinishedFadeOut(AbstractGoTween tween)
    {
        // A FadeIn since the fade-out began keeps the object shown.
        if (!_visible) gameObject.SetActive(false);
    }

    private void ChangeChildrenColors()
    {
        tk2dSprite rootSprite = this.gameObject.GetComponent<tk2dSprite>();
        if (rootSprite != null)
        {
            rootSprite.color = SetColorHelper(rootSprite.color);
        }

        tk2dSprite[] sprites = this.gameObject.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite spr in sprites)
        {
            spr.color = SetColorHelper(spr.color);
        }
    }

    private Color SetColorHelper(Color origColor)
    {
        // Only alpha is taken over, so each sprite keeps its own tint: a sprite at (1, 0, 0, 1)
        // with currentColor alpha 0.4 becomes (1, 0, 0, 0.4).
        origColor.a = currentColor.a;
        return origColor;
    }
}

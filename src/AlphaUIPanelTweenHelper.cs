/*
 * Fades the UIPanel on this object once at start. Start can snap the panel to fromAlpha, then
 * gives iTween a value tween from fromAlpha to toAlpha after delay seconds, and the UpdateAlpha
 * callback writes each value into the panel.
 */
using UnityEngine;

public class AlphaUIPanelTweenHelper : MonoBehaviour
{
    UIPanel _panel;

    public float fromAlpha;
    public float toAlpha = 1.0f;

    public float time = 1.0f;

    public bool initializeAtFromAlpha = true;

    public float delay;

    public iTween.EaseType easeType = iTween.EaseType.easeInCubic;

	// Use this for initialization
	void Start () {
        _panel = gameObject.GetComponent<UIPanel>();

        if(initializeAtFromAlpha)
        {
            // Without this snap, the panel keeps its current alpha through the delay, until the
            // first tween update arrives.
            _panel.alpha = fromAlpha;
        }

        iTween.ValueTo(gameObject, iTween.Hash("time", time, "easetype", easeType
            , "delay", delay
            , "from", fromAlpha, "to", toAlpha, "onupdatetarget", gameObject, "onupdate", "UpdateAlpha"));
	}

    void UpdateAlpha(float val)
    {
        _panel.alpha = val;
    }
	
	// Update is called once per frame
	void Update () {
	}
}

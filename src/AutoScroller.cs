using UnityEngine;

/// <summary>
/// Scrolls steadily each frame and stops itself once the bar reaches the end.
/// </summary>
[RequireComponent(typeof(UIScrollBar))]
public class AutoScroller : MonoBehaviour {

    public float scrollSpeed;

    private UIScrollBar _bar;

	// Use this for initialization
	void Start () {
        _bar = gameObject.GetComponent<UIScrollBar>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Added per frame, not per second, so speed depends on frame rate.
        _bar.scrollValue += scrollSpeed;
        if (_bar.scrollValue >= 1.0f)
        {
            enabled = false;
        }
	}
}

/*
 * Stores the UIPanel's clipRange in Awake and restores it on every enable, undoing clip changes
 * made while the object was active.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class HoldUIPanelClipping : MonoBehaviour {

    private UIPanel _panel;
    private Vector4 _clipRange = Vector4.zero;

    #region Lifecycle
    void Awake()
    {
        _panel = GetComponent<UIPanel>();
        // Awake runs before the first OnEnable, so the stored range is the one set up in the
        // scene.
        _clipRange = _panel.clipRange;
    }

    void OnEnable()
    {
        //reset the clipping to its origin
        _panel.clipRange = _clipRange;
    }

    void Start () {
	
	}

	void Update () {
	
	}
    #endregion
}

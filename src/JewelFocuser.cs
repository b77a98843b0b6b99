/*
 * Clicking a dimmed jewel asks the circle menu to center on the jewel's parent; clicks on a lit
 * jewel do nothing here.
 */
using UnityEngine;

public class JewelFocuser : MonoBehaviour {

    public UICenterOnChildCircle childManager;
    private JewelDimmer _dimmer;

	#region Lifecycle
	void Start () {
        _dimmer = GetComponentInChildren<JewelDimmer>();
	}

	void Update () {
	
	}
    #endregion

    void OnClick()
    {
        if (!_dimmer.IsLit())
        {
            // The parent object is the menu item the circle menu centers on.
            GameObject namedTarget = gameObject.transform.parent.gameObject;
            childManager.CenterTo(namedTarget.transform);
        }
    }
}

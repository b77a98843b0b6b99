using UnityEngine;

/// <summary>
/// On iPad, fixes the NGUI root's manual height so the UI scales for that screen.
/// </summary>
public class GUIRootHeightManager : MonoBehaviour
{

    public Camera guiCam;
    public UIAtlas atlasRef;

	// Use this for initialization
	void Start ()
    {
        UIRoot root = gameObject.GetComponent<UIRoot>();

        if (DeviceInfo.IsOniPad)
        {
            int newHeight = 426;
            root.manualHeight = newHeight;
            Debug.Log("changed height to: " + newHeight + " " + Screen.height + " " + atlasRef.pixelSize);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}

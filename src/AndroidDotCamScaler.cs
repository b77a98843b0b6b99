using UnityEngine;

public class AndroidDotCamScaler : MonoBehaviour 
{
	void Awake ()
	{
		Camera cam = GetComponent<Camera>();

		// wide-screen... we scale the ortho size until we reach the top & bottom of the screen
		float actual_ratio = DeviceInfo.AspectRatio;
		// Screens wider than standard shrink the ortho size below 3.2 so the view fills from top
		// to bottom.
		cam.orthographicSize = 3.2f * (DeviceInfo.StandardAspectRatio / actual_ratio);
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}

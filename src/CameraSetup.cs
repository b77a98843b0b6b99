using UnityEngine;

/// <summary>
/// We need to dynamically adjust the camera's orthographic size for wider screen tablets
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraSetup : MonoBehaviour
{
    private Camera _cam;

    void Awake()
    {
        _cam = GetComponent<Camera>();

        SetupOrthoSizes();
    }

    private void SetupOrthoSizes()
    {
        if (DeviceInfo.IsWideScreen)
        {
            // wide-screen... we scale the ortho size until we reach the top & bottom of the screen
            float actual_ratio = DeviceInfo.AspectRatio;
            // For example, if the standard ratio is half the actual ratio, the size becomes 1.6.
            // Screens that aren't wide keep the size set in the scene.
            _cam.orthographicSize = 3.2f * (DeviceInfo.StandardAspectRatio / actual_ratio);
        }
    }

    public void ZoomToFit()
    {
        if (DeviceInfo.IsOnThreeInchScreen)
        {
            // Only three-inch screens zoom. On other devices this call does nothing.
            _cam.orthographicSize = 3.8f;
        }
    }

    public void UnzoomToFit()
    {
        SetupOrthoSizes();
    }

    void Start()
    {
    }

    void Update()
    {
    }
}

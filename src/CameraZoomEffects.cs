/*
 * Snaps the main camera's orthographic size to zoomAmount and tweens it back to the size recorded
 * at Start over time seconds, ignoring timescale. iTween calls UpdateOrtho with each step's value.
 */
using UnityEngine;

public class CameraZoomEffects : MonoBehaviour
{
    private float defaultOrthoSize;
    
	void Start ()
    {
        defaultOrthoSize = Camera.main.orthographicSize;
	}
	
	void Update ()
    {
	}
    
    public void PunchZoom ( float zoomAmount, float time )
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", zoomAmount, "to", defaultOrthoSize,
                                               "time", time, "updatetarget", gameObject, 
                                               "onupdate", "UpdateOrtho", "ignoretimescale", true));
    }
    
    public void UpdateOrtho ( float val )
    {
        Camera.main.orthographicSize = val;
    }
}

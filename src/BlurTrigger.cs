/*
 * Fades a blur overlay in and out. BlurOn turns on the blur camera and tweens the mesh material's
 * alpha from 0 to 1 over half a second. BlurOff tweens it from 1 back to 0 over one second, and
 * FinishBlurOff turns the camera off once that ends. Both tweens share the name "blur" and ignore
 * time scale, so they also run while the game is paused. The static helpers reach the instance on
 * the object tagged MainCamera.
 */
using UnityEngine;

public class BlurTrigger : MonoBehaviour {

	public GameObject blurCamera;
    public MeshRenderer blurMesh;

    private Color _color;
	
	// Use this for initialization
	void Start ()
    {
        // The colour is black, and only its alpha ever changes; UpdateBlur writes the whole colour
        // each step.
        _color = new Color(0, 0, 0, 1);
        UpdateBlur(0);
        // Start leaves the overlay transparent and its camera off.
        FinishBlurOff();
	}
	
	void Update ()
    {
	}

    public void BlurOn()
    {
        // Guard stops a second fade starting while the blur is fully shown; a fade still running
        // is stopped, so a fade-out cannot turn the blur off after this.
        if (!blurCamera.activeInHierarchy || _color.a < 1)
        {
            iTween.StopByName(gameObject, "blur");
            blurCamera.SetActive(true);
            UpdateBlur(0);
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "UpdateBlur", "onupdatetarget", gameObject, "ignoretimescale", true, "name", "blur"));
        }
    }

    public void BlurOff()
    {
        // When the camera is already off, nothing happens, so no fade-out starts from a hidden
        // blur.
        if (blurCamera.activeInHierarchy)
        {
            UpdateBlur(1);
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "UpdateBlur", "onupdatetarget", gameObject, "oncomplete", "FinishBlurOff", "oncompletetarget", gameObject, "ignoretimescale", true, "name", "blur"));
        }
    }

    public void UpdateBlur(float val)
    {
        _color.a = val;
        blurMesh.material.color = _color;
    }

    public void FinishBlurOff()
    {
        blurCamera.SetActive(false);
    }

    public static void TriggerCamBlurOn()
    {
        // The main camera must carry this component.
        BlurTrigger script = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<BlurTrigger>();
        script.BlurOn();
    }

    public static void TriggerCamBlurOff()
    {
        BlurTrigger script = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<BlurTrigger>();
        script.BlurOff();
    }
}

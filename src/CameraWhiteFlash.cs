/*
 * Fades a white tk2d sprite over the view. FlashWhite raises its alpha and shows it, and Update
 * lowers the alpha each frame until zero, then hides it.
 */
using UnityEngine;

public class CameraWhiteFlash : MonoBehaviour {

    public tk2dSprite whiteSprite;
    public float alphaDecrease = 0.03f;

    private Color _color;
    private bool _active;

	void Start ()
    {
        _color = whiteSprite.color;
        _color.a = 0;
        whiteSprite.gameObject.SetActive(false);
        _active = false;
	}
	
	void Update ()
    {
	    if ( _active )
        {
            // The decrease is per frame, not per second: with 0.03, a flash of alpha 0.6 lasts 20
            // frames.
            _color.a -= alphaDecrease;
            whiteSprite.color = _color;
            if ( _color.a <= 0 )
            {
                _color.a = 0;
                _active = false;
                whiteSprite.gameObject.SetActive(false);
            }
        }
	}
    
    public void FlashWhite ( float alpha )
    {
		// TTL-354: Don't show flash of color on low end devices
		if(!DeviceInfo.IsLowGraphics)
		{
	        whiteSprite.gameObject.SetActive(true);
	        // Alpha adds up, so repeated flashes before the fade ends stack.
	        _color.a += alpha;
	        whiteSprite.color = _color;
	        _active = true;
		}
    }
}

/************************************************************************

Fade out effect for 2D Sprites
Useful for fade in/out effects and when fading gameObjects need to disappear automatically

 ************************************************************************/
using UnityEngine;

[RequireComponent(typeof(tk2dSprite))]
public class Fade2DSprite : MonoBehaviour {
	public float fadeTime = 1f;
	public float delay = 0.5f;
	/// <summary>
	/// Seconds left of the delay and of the fade; both are reset from the public settings on every
	/// enable.
	/// </summary>
	float timeLeft;
	float delayLeft;
	tk2dSprite _sprite;
	Color _origColor;

	void Start () {
		delayLeft = this.delay;
		timeLeft = this.fadeTime;
		_sprite = GetComponent<tk2dSprite>();
		_origColor = _sprite.color;
	}
	void OnDisable(){
	}
	void OnEnable(){
		delayLeft = this.delay;
		timeLeft = this.fadeTime;
		// On the first enable, Start has not yet cached the sprite, so this is skipped; later
		// enables restore the color saved in Start.
		if(_sprite){
			_sprite.color = _origColor;
		}
	}
	void Update () {
		if(delayLeft > 0){
			delayLeft -= TimeManager.deltaTime;
		} else {
			timeLeft -= TimeManager.deltaTime;
			// Progress from 0 to 1: with fadeTime 1 and 0.25 s left it is 0.75, a quarter of the
			// starting alpha. Lerp clamps past the end, so alpha then stays 0.
			float time = 1 - (timeLeft / fadeTime);
			
			float newAlpha = Mathf.Lerp(_origColor.a, 0f, time);
			Color c = _sprite.color;
			c.a = newAlpha;
			_sprite.color = c;
		}
	}
}

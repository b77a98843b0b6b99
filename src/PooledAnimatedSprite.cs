using UnityEngine;

/// <summary>
/// A tk2d animated sprite inside a pooled effect (DotDeathAnim): Reset stops it on its first
/// frame and OnStart plays it again, so each reuse plays the animation from the start.
/// </summary>
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class PooledAnimatedSprite : MonoBehaviour
{
	private tk2dAnimatedSprite _sprite;

	private tk2dAnimatedSprite Sprite
	{
		get
		{
			if (_sprite == null)
			{
				_sprite = GetComponent<tk2dAnimatedSprite>();
			}
			return _sprite;
		}
	}

	public void Reset()
	{
		Sprite.StopAndResetFrame();
	}

	public void OnStart()
	{
		Sprite.Play();
	}
}

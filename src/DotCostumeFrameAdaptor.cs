/*
 * Copies the frame index chosen by DotCostumeFrameManager onto a tk2d sprite animator every frame.
 * It prefers the masked animator and falls back to the plain one only when no masked one is
 * present.
 */
using UnityEngine;

[RequireComponent(typeof(DotCostumeFrameManager))]
public class DotCostumeFrameAdaptor : MonoBehaviour
{
	private DotCostumeFrameManager framer;
	private tk2dSpriteAnimatorMasked _masked;
	private tk2dSpriteAnimator _normal;
	/// <summary>
	/// Set once in Start, so swapping animator components later is not picked up.
	/// </summary>
	private bool isMasked;
	
	void Start()
	{
		this.framer = this.GetComponent< DotCostumeFrameManager>();

		this._masked = this.GetComponent< tk2dSpriteAnimatorMasked >();
		if( this._masked == null )
		{
			this._normal = this.GetComponent< tk2dSpriteAnimator >();
			this.isMasked = false;
		}
		else
		{
			this.isMasked = true;
		}
	}

	void Update()
	{
		int cf = this.framer.currentFrame;
		if( this.isMasked )
		{
			this._masked.SetFrame( cf );
		}
		else
		{
			this._normal.SetFrame( cf );
		}
	}
}

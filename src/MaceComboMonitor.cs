/*
 * Tracks the mace's net hinge rotation each physics step. It plays a swoosh for every full turn of
 * accumulated rotation and awards a spin combo for every six full turns, in either direction.
 */
using UnityEngine;

public class MaceComboMonitor : BaseComboMonitor {
	public HingeJoint rootJoint;
	
	public string spinComboName = "Triple Spin";
	public string bonusSpinName = "Mace Ace";
	
	private float _totalChange;
	private float _lastAngle;
	
	private float _threshold = 360 * 6.0f;
	private float _soundThreshold = 360.0f;
	
	private bool _hitFirstThreshold = false;
	
	public override void Start ()
	{
		base.Start ();
		_lastAngle = rootJoint.angle;
	}
	
	void FixedUpdate()
	{
		float curAngle = rootJoint.angle;
		// Signed shortest difference wrapped to ±180, so crossing the angle seam does not count as
		// a near-full turn.
		float angleDiff = Mathf.DeltaAngle(curAngle, _lastAngle);
		
		_totalChange += angleDiff;
		
		_lastAngle = rootJoint.angle;
		
		// The swoosh plays at 360, 720 and so on of absolute net rotation, at most once per step.
		if( Mathf.Abs(_totalChange) > _soundThreshold )
		{
			Fabric.EventManager.Instance.PostEvent("weapon/laser_mace_swoosh", Fabric.EventAction.PlaySound, gameObject);
			_soundThreshold += 360;
		}
		
		if( Mathf.Abs(_totalChange) > _threshold )
		{
			if( !_hitFirstThreshold )
			{
				AwardCombo(spinComboName);
				_hitFirstThreshold = true;
			}
			else
			{
				AwardCombo(bonusSpinName);
			}
			
			// The next award comes at 4320, then 6480; every one after the first uses the bonus
			// name.
			_threshold += 360 * 6;
		}
	}
	
	private void AwardCombo(string name)
	{
		AwardListener.UnlockAward(15);
		ComboMonitor.Instance.AddLink( new ComboChainLink(name) );
	}
}

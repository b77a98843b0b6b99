/*
 * Awards shield combos by reach. When "capturedStickyEnemy" names this shield, it finds the
 * farthest captured enemy on the XY plane. If that squared distance reaches the current threshold
 * squared, it unlocks award 3, adds the message at the same index as a link and moves to the next
 * threshold. Thresholds are consumed in order and stop once all are used.
 */
using UnityEngine;
using System.Collections.Generic;

public class HungryShieldComboMonitor : BaseComboMonitor {			
	/// <summary>
	/// Radii paired by index with messages and checked in array order; they are drawn as yellow
	/// wire spheres in the editor.
	/// </summary>
	public float[] distanceThresholds;
	public string[] messages;	
	
	private int _index;
	
    public override void Start ()
	{
        base.Start();
		_index = 0;
    }
	
	void OnDrawGizmos()
	{
		if( distanceThresholds.Length > 0 )
		{
			Gizmos.color = Color.yellow;
			Vector3 pos = gameObject.transform.position;
			foreach( float threshold in distanceThresholds )
			{
				Gizmos.DrawWireSphere(pos, threshold);
			}
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		Messenger<GameObject,List<HungryDotSuck>>.AddListener("capturedStickyEnemy", OnEnemyCaptured);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		Messenger<GameObject,List<HungryDotSuck>>.RemoveListener("capturedStickyEnemy", OnEnemyCaptured);
	}
	
	public void OnEnemyCaptured(GameObject shield, List<HungryDotSuck> enemies)
	{
		if( gameObject == shield )
		{
			CalculateDotStack(enemies);
		}
	}
	
	void CalculateDotStack(List<HungryDotSuck> enemies)
	{
		float maxSqrDistance = MaxDotSqrDistance(enemies);
		
		if( _index < distanceThresholds.Length )
		{
			float dist = distanceThresholds[_index];
			
			// Compares squared values; a threshold of 4, for example, needs a farthest enemy at
			// squared distance 16 or more.
			if( maxSqrDistance >= (dist * dist) )
			{					
				AwardListener.UnlockAward(3);
				
				ComboMonitor.Instance.AddLink(new ComboChainLink(messages[_index]));
				// At most one threshold passes per capture, even if the distance clears several.
				_index++;
			}
		}
	}
	
	float MaxDotSqrDistance(List<HungryDotSuck> enemies)
	{
		Vector3 origin = gameObject.transform.position;
		// Z is zeroed on both points, so only planar distance counts.
		origin.z = 0;
				
		// An empty enemy list yields 0, which passes only a threshold of 0.
		float maxSqrDistance = 0f;
		foreach( HungryDotSuck enemy in enemies )
		{
			Vector3 pos = enemy.gameObject.transform.position;
			pos.z = 0;
			
			float sqrDistance = Vector3.SqrMagnitude(pos - origin);
			if( sqrDistance > maxSqrDistance )
			{
				maxSqrDistance = sqrDistance;
			}
		}
		
		return maxSqrDistance;
	}
	
	
	
    // Update is called once per frame
    void Update () {
	
	}
}

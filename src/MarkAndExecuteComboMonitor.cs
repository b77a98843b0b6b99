/*
 * Sets up a VIP challenge at start. If the scene has at least minimumEnemyCount enemies and at
 * least vipCount valid ones, it randomly picks vipCount distinct valid enemies and drops a ring
 * prefab at each. Each "targetPainted" on a VIP adds one to award 38 progress, and the paint that
 * reaches vipCount adds the combo link. Disabling unsubscribes and destroys the rings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarkAndExecuteComboMonitor : BaseComboMonitor {
	public string comboName = "You Only Tilt Twice";
	public GameObject vipRingPrefab;
	
	public int vipCount = 5;
	public int minimumEnemyCount = 10;

	private List<GameObject> _vipList;
	private List<GameObject> _rings;

	private int _vipsPainted;
	
	private WorldBoundary _boundary;
	
    public override void Start ()
	{
        base.Start();
		
		_vipList = new List<GameObject>();
		_rings = new List<GameObject>();
		_vipsPainted = 0;
		
		CollisionResolver collisionManager = CollisionResolver.Instance;
		
		_boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		
		// Counting first ensures the random loop below can find enough distinct valid enemies and
		// terminates.
		int validCount = 0;
		foreach( GameObject enemy in collisionManager.allEnemies )
		{
			if( IsValidEnemy(enemy) )
				validCount++;
		}

		
		if( collisionManager.allEnemies.Length >= minimumEnemyCount && validCount >= vipCount )
		{				
			// Rejection sampling: draws random indices until enough pass IsValidEnemy, which also
			// rejects enemies already chosen.
			while( _vipList.Count < vipCount )
			{
				int index = Random.Range(0, collisionManager.allEnemies.Length);
				if( IsValidEnemy(collisionManager.allEnemies[index]) )
					_vipList.Add(collisionManager.allEnemies[index]);
			}
			
			SetupVIPRings();
		}
    }
	
	bool IsValidEnemy(GameObject enemy)
	{
		// Valid means not already chosen, inside the world bounds, and with an EnemyDotAI that
		// does not skip collision resolution.
		if( !_vipList.Contains(enemy) && _boundary.PointInBounds(enemy.transform.position) )
		{
			EnemyDotAI ai = enemy.GetComponent<EnemyDotAI>();
			
			if( ! ai.skipCollisionResolution )
				return true;
		}
		
		return false;
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		Messenger<GameObject>.AddListener("targetPainted", OnTargetPainted);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		Messenger<GameObject>.RemoveListener("targetPainted", OnTargetPainted);
		
		foreach( GameObject ring in _rings )
		{
			Destroy(ring);
		}
		
		_rings.Clear();
	}

    // Update is called once per frame
    void Update () {
	
	}
	
	void OnTargetPainted( GameObject enemy )
	{
		if( _vipList.Contains(enemy) )
		{
			_vipsPainted++;
			
			AwardListener.UpdateAwardProgressWithDelta(38, 1);
			
			// Equality fires the link once, on the paint that brings the count to exactly
			// vipCount; further paints pass it without another link.
			if( _vipsPainted == vipCount )
			{
				ComboMonitor.Instance.AddLink( new ComboChainLink(comboName) );
			}
		}
	}
	
	void SetupVIPRings()
	{
		foreach( GameObject vip in _vipList )
		{
			Vector3 pos = vip.transform.position;
			// Placed one unit along negative z from the VIP's position.
			pos.z -= 1;
			
			GameObject ring = Instantiate(vipRingPrefab, pos, Quaternion.identity ) as GameObject;
			_rings.Add(ring);
		}
	}
}

/*
 * Awards a combo when the satellite beam finishes having killed at least one dot and leaving no
 * enemies inside the world bounds. It unlocks award 40 and adds the link at most once. A level
 * with no enemies at start is marked as already triggered, so it can never award.
 */
using UnityEngine;

public class SatelliteLaserComboMonitor : BaseComboMonitor {
	public GameObject beamObj;
	public string comboName = "Spring Cleaning";
	
	private CollisionResolver _collisionManager;
	bool _triggered;
	
	private WorldBoundary _boundary;
	
	public override void Start ()
	{
		base.Start();
		
		_triggered = false;
		
		_collisionManager = CollisionResolver.Instance;
		_boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		
		int enemyCount = _collisionManager.allEnemies.Length;
		if( enemyCount == 0 )
		{
			_triggered = true;
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		Messenger<GameObject>.AddListener("weaponFinished", OnWeaponFinished);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		Messenger<GameObject>.RemoveListener("weaponFinished", OnWeaponFinished);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnWeaponFinished(GameObject obj)
	{
		// beamObj must be the exact object sent with "weaponFinished", which need not be this
		// object.
		if( beamObj == obj && !_triggered && killCounter.DotKills > 0 && !AnyDotsVisible () )
		{
			AwardListener.UnlockAward(40);
			ComboMonitor.Instance.AddLink(new ComboChainLink(comboName));
			_triggered = true;
		}
	}
	
	bool AnyDotsVisible()
	{
		GameObject[] allEnemies = _collisionManager.allEnemies;
		foreach( GameObject enemy in allEnemies )
		{
			// Enemies outside the boundary do not block the award.
			if( _boundary.PointInBounds(enemy.transform.position) )
			{
				return true;
			}
		}
		return false;
	}
}

/*
 * Spawns boss encounter prefabs one after another, waiting timeBetweenBosses seconds between them.
 * The timer is held while any boss counted by BossSpawnHandler is alive. Prefabs are taken either
 * in list order, wrapping to the start, or from a shuffled deck that is refilled and reshuffled
 * once it is empty, so each prefab appears once per pass.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Gauntlet Encounter Spawner")]
public class GauntletEncounterSpawner : MonoBehaviour
{
	public float timeBetweenBosses = 3f;
	public List<GameObject> encounterWavePrefabs;
	public bool randomSelection = false;

	private float timeLeft;
	private int _currentIndex = 0;
	private List<GameObject> _deck;

	void Start()
	{
		this._deck = new List<GameObject>();
		this._currentIndex = 0;
		this.timeLeft = this.timeBetweenBosses;
	}

	void Update()
	{
		if( BossSpawnHandler.BOSS_COUNT > 0 )
		{
			return;
		}
	
		// Because the early return skips this line, the wait only counts down while no boss is
		// alive.
		this.timeLeft -= TimeManager.deltaTime;
		if( this.timeLeft <= 0f )
		{
			this.timeLeft = this.timeBetweenBosses;
			this.SpawnEncounter();
		}
	}
	
	protected void SpawnEncounter()
	{	
		if( this.encounterWavePrefabs.Count == 0 )
		{
			return;
		}

		if( BossSpawnHandler.BOSS_COUNT > 0 )
		{
			return;
		}

		if( !this.randomSelection )
		{
			GameObject prefab = this.encounterWavePrefabs[this._currentIndex];
			this._currentIndex++;
			// Wraps around. With three prefabs, the order is 0, 1, 2, 0, and so on.
			if( this._currentIndex >= this.encounterWavePrefabs.Count )
			{
				this._currentIndex = 0;
			}
		
			Instantiate( prefab );
		}
		else
		{
			GameObject prefab = this.getNextRandomPrefab();
			Instantiate( prefab );
		}
	}

	protected GameObject getNextRandomPrefab()
	{
		// Refills from the full list only once every card is used. A prefab listed twice appears
		// twice per deck.
		if( this._deck.Count == 0 )
		{
			this._deck.AddRange( this.encounterWavePrefabs );
			GameUtils.Shuffle( this._deck );
		}

		GameObject prefab = this._deck[0];
		this._deck.RemoveAt(0);

		return prefab;
	}

}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns enemy dots after spawnDelay (game time): one at each spawn marker, or, with no markers,
/// dotCount at random places inside the world boundary. Each dot bounces in (handed to the
/// NinjaLauncher on this object, if any), then OnEnemiesSpawned is called. With repeats set it
/// spawns again every repeatTime, otherwise once.
/// </summary>
public class DotSpawner : MonoBehaviour
{
	public List<GameObject> spawnMarkers;
	public int dotCount = 1;

	public float spawnDelay = 0f;
	public bool repeats = false;
	public float repeatTime = 5f;

	private float _timeLeft;

	void Start()
	{
		_timeLeft = spawnDelay;
	}

	void Update()
	{
		_timeLeft -= TimeManager.deltaTime;
		if (_timeLeft > 0f)
		{
			return;
		}

		SpawnEnemies();

		if (repeats)
		{
			_timeLeft = repeatTime;
		}
		else
		{
			enabled = false;
		}
	}

	protected void SpawnEnemies()
	{
		bool spawnedAny = false;

		if (spawnMarkers != null && spawnMarkers.Count > 0)
		{
			foreach (GameObject marker in spawnMarkers)
			{
				if (marker != null && SpawnEnemy(marker.transform.position))
				{
					spawnedAny = true;
				}
			}
		}
		else
		{
			WorldBoundary boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
			for (int i = 0; i < dotCount; i++)
			{
				if (SpawnEnemy(boundary.GetRandomPositionInBoundary()))
				{
					spawnedAny = true;
				}
			}
		}

		// Once the game is over no dot is created, and nothing is reported.
		if (spawnedAny)
		{
			OnEnemiesSpawned();
		}
	}

	bool SpawnEnemy(Vector3 pos)
	{
		GameObject dot = EnemyDotAI.CreateEnemyDot(pos);
		if (dot == null)
		{
			return false;
		}

		EnemyDotAI ai = dot.GetComponent<EnemyDotAI>();
		ai.BounceAppear();

		// On a NinjaLauncher the dot is held still and out of play until the launcher fires it.
		NinjaLauncher launcher = GetComponent<NinjaLauncher>();
		if (launcher != null)
		{
			ai.skipCollisionResolution = true;
			ai.ChangeToState("CapturedEnemy");
			launcher.AddEnemy(ai);
			launcher.enemiesToSpawn++;
			launcher.StartLaunching();
		}
		return true;
	}

	/// <summary>
	/// Called after each group of dots has spawned.
	/// </summary>
	protected virtual void OnEnemiesSpawned()
	{
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the enemy dots that are in the arena and resolves their contact with the player: each
/// frame a live dot touching a killable player crashes it. Dots leave through KillEnemy (scored)
/// or ClearAllEnemies, which show the dot's death effect, announce "enemyDot_removed_from_arena"
/// and return the dot to the pool. Creates itself on first use if the scene holds none.
/// </summary>
public class CollisionResolver : MonoBehaviour
{
	private static CollisionResolver _instance = null;

	private List<EnemyDotAI> _enemies = new List<EnemyDotAI>();

	private PlayerControl _player;

	public static CollisionResolver Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = new GameObject("CollisionResolver");
				_instance = g.AddComponent<CollisionResolver>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The dots in the arena, including those still appearing or held by a launcher.
	/// </summary>
	public GameObject[] allEnemies
	{
		get
		{
			RemoveReleasedDots();
			GameObject[] dots = new GameObject[_enemies.Count];
			for (int i = 0; i < _enemies.Count; i++)
			{
				dots[i] = _enemies[i].gameObject;
			}
			return dots;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Called on every spawn, also for a pooled dot coming back, so a dot is listed once.
	/// </summary>
	public void AddEnemy(EnemyDotAI enemy)
	{
		if (!_enemies.Contains(enemy))
		{
			_enemies.Add(enemy);
		}
	}

	/// <summary>
	/// A weapon's kill: the dot leaves the arena and is scored at ScoreData.DOT_BASE_VALUE. A dot
	/// that is no longer listed (already killed or cleared) is ignored.
	/// </summary>
	public void KillEnemy(EnemyDotAI enemy)
	{
		if (RemoveEnemy(enemy))
		{
			Messenger<int>.Invoke("scoredata_addToScore", ScoreData.DOT_BASE_VALUE);
		}
	}

	/// <summary>
	/// Takes a listed dot out of the arena; false if it was not listed.
	/// </summary>
	bool RemoveEnemy(EnemyDotAI enemy)
	{
		if (!_enemies.Remove(enemy) || enemy == null)
		{
			return false;
		}

		ShowDeathEffect(enemy);

		// Raised before the dot goes back to the pool, so a NinjaLauncher holding it lets go first.
		Messenger<EnemyDotAI>.Invoke("enemyDot_removed_from_arena", enemy);

		EnemyDotAI.ReleaseEnemyDot(enemy.gameObject);
		return true;
	}

	/// <summary>
	/// Removes every dot in the arena (player crash, boss encounter, game over), unscored.
	/// </summary>
	public void ClearAllEnemies()
	{
		EnemyDotAI[] dots = _enemies.ToArray();
		foreach (EnemyDotAI dot in dots)
		{
			RemoveEnemy(dot);
		}
	}

	/// <summary>
	/// The game is over: the arena is cleared and contacts are no longer resolved.
	/// </summary>
	public void OnEndGame()
	{
		ClearAllEnemies();
		enabled = false;
	}

	/// <summary>
	/// Runs after every dot and the player have moved this frame.
	/// </summary>
	void LateUpdate()
	{
		RemoveReleasedDots();

		if (TimeManager.isPaused || _enemies.Count == 0)
		{
			return;
		}

		if (_player == null)
		{
			GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
			if (playerObject == null)
			{
				return;
			}
			_player = playerObject.GetComponent<PlayerControl>();
			if (_player == null)
			{
				return;
			}
		}

		// A copy, because a crash clears the arena (GameFlowControl.OnPlayerCrash) while this runs.
		EnemyDotAI[] dots = _enemies.ToArray();
		foreach (EnemyDotAI dot in dots)
		{
			// Invincible, crashing or dead players are not killable.
			if (!_player.IsKillable())
			{
				return;
			}

			if (IsLive(dot) && IsTouching(dot, _player))
			{
				_player.CrashAndBurn();
			}
		}
	}

	/// <summary>
	/// A live dot is active, in play (not appearing, not out of the arena), not excused from
	/// collisions, and its collider is on (a captured dot's collider is switched off).
	/// </summary>
	bool IsLive(EnemyDotAI dot)
	{
		if (dot == null || !dot.gameObject.activeInHierarchy || dot.skipCollisionResolution)
		{
			return false;
		}

		if (dot.state == EnemyState.Inactive || dot.state == EnemyState.NotInArena)
		{
			return false;
		}

		Collider dotCollider = dot.gameObject.collider;
		return dotCollider == null || dotCollider.enabled;
	}

	/// <summary>
	/// Circles on the play plane: touching when the centres are closer than the two radii.
	/// </summary>
	bool IsTouching(EnemyDotAI dot, PlayerControl player)
	{
		Vector3 diff = dot.gameObject.transform.position - player.gameObject.transform.position;
		diff.z = 0f;
		float reach = dot.enemyRadius + player.playerRadius;
		return diff.sqrMagnitude < reach * reach;
	}

	/// <summary>
	/// Takes the dot's death effect (deathPrefabName) from the pool at the dot, pushed back by both
	/// z offsets, restarts its sprites and, if the killer gave a deathDirection, pushes its bodies
	/// that way by the effect's explosionForceFactor.
	/// </summary>
	void ShowDeathEffect(EnemyDotAI enemy)
	{
		if (string.IsNullOrEmpty(enemy.deathPrefabName))
		{
			return;
		}

		GameObject effect = ObjectPool.instance.GetObjectForType(enemy.deathPrefabName, false);
		if (effect == null)
		{
			return;
		}

		DotDeathAnim anim = effect.GetComponent<DotDeathAnim>();

		Vector3 pos = enemy.gameObject.transform.position;
		pos.z += enemy.deathZOffset;
		if (anim != null)
		{
			pos.z += anim.zOffset;
		}
		effect.transform.position = pos;

		if (anim != null)
		{
			anim.Reset();

			if (enemy.deathDirection != Vector3.zero)
			{
				foreach (Rigidbody body in effect.GetComponentsInChildren<Rigidbody>())
				{
					body.AddForce(enemy.deathDirection * anim.explosionForceFactor);
				}
			}
		}

		// Used for this death only; the next kill of this pooled dot sets its own.
		enemy.deathDirection = Vector3.zero;
	}

	/// <summary>
	/// Drops dots that were destroyed.
	/// </summary>
	void RemoveReleasedDots()
	{
		for (int i = _enemies.Count - 1; i >= 0; i--)
		{
			EnemyDotAI dot = _enemies[i];
			if (dot == null)
			{
				_enemies.RemoveAt(i);
			}
		}
	}
}

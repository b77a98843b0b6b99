/*
 * Creates one enemy dot at its own position with a bounce-in, then destroys itself at once.
 */
using UnityEngine;

public class SingleEnemySpawner : MonoBehaviour
{

	void Start()
	{
		this.SpawnEnemy( this.gameObject.transform.position );
		Destroy( this.gameObject );
	}

	void Update()
	{
	
	}

	protected virtual void SpawnEnemy( Vector3 pos )
	{
		GameObject enemy = EnemyDotAI.CreateEnemyDot( pos );
		// If no dot was created, the method stops without doing anything more.
		if( enemy == null )
		{
			return;
		}

		EnemyDotAI ai = enemy.GetComponent<EnemyDotAI>();
		ai.BounceAppear();
	}
}

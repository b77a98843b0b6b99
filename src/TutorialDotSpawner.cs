/*
 * Spawns the set tutorial object when the base spawner reports that its enemies have appeared.
 */
using UnityEngine;

public class TutorialDotSpawner : DotSpawner
{
	public GameObject tutorialToEnable; 

	protected override void OnEnemiesSpawned()
	{
		Instantiate( this.tutorialToEnable );
	}
}

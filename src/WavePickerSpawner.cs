/*
 * Debug screen that lists wave prefabs as buttons in columns of ten and spawns the one clicked.
 * Start sets the difficulty range to 1 to 20 and the current difficulty to startingDifficulty. The
 * buttons are shown only until a wave has been spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class WavePickerSpawner : MonoBehaviour
{

	public List<GameObject> wavePrefabs;
	public float timeBetweenBosses = 3f;

	public int startingDifficulty = 1;
	private bool _spawned;

	void Start()
	{
		this._spawned = false;
		// Sends the message that turns off the pause trigger.
		Messenger.Invoke( "DisablePauseTrigger" );
		DifficultyCurveHandler.currentDifficulty = this.startingDifficulty;
		DifficultyCurveHandler.maxDifficulty = 20;
		DifficultyCurveHandler.minDifficulty = 1;
	}

	void OnGUI()
	{
		if( !this._spawned )
		{
			List<GameObject> proto = new List<GameObject>();
			proto.AddRange(this.wavePrefabs);
			
			// Column offset in pixels. For example, 23 prefabs give columns of 10, 10 and 3 at x =
			// 0, 355 and 710.
			int x = 0;
			while( proto.Count > 0 )
			{
				List<GameObject> prefabs = new List<GameObject>();
				int max = 10;
				if( max > proto.Count )
				{
					max = proto.Count;
				}
				
				for( int i = 0; i < max; i++ )
				{
					prefabs.Add( proto[i] );
				}
				
				foreach( GameObject prefab in prefabs )
				{
					// Removes the first match, so a duplicated prefab still ends up in the right
					// column.
					proto.Remove( prefab );
				}
				
				this.DrawButtons( x, prefabs );
				x += 355;
			}
		}
	}
	
	protected void DrawButtons( int x, List<GameObject> prefabs )
	{
		// Each column is an area 200 wide and 600 tall, starting 50 pixels from the top.
		GUILayout.BeginArea( new Rect(x,50,200,600));
		
		foreach( GameObject prefab in prefabs )
		{
			if( GUILayout.Button( prefab.name, GUILayout.Height(40), GUILayout.Width(150) ) )
			{
				this.SpawnWave( prefab );
			}
		}
		
		GUILayout.EndArea();
	}
	
	protected void SpawnWave( GameObject prefab )
	{
		this._spawned = true;
		Instantiate( prefab );
	}
}

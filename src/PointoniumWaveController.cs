/*
 * Spawns pickups at a list of markers after spawnDelay seconds, either all on one frame or one
 * every cascadeTimeGap seconds. Disabling the controller releases every marker's pickup from its
 * parent.
 */
using UnityEngine;
using System.Collections.Generic;


public class PointoniumWaveController : MonoBehaviour
{
	public bool cascades;
	public float cascadeTimeGap;
	public float spawnDelay;


	public List<PointoniumDataMarker> markers;
	private int _index;

	private float _timeLeft;
	private float _delayLeft;

	void Start()
	{
		this._index = 0;
		this._delayLeft = this.spawnDelay;
	}

	void OnDisable()
	{
		foreach( PointoniumDataMarker marker in this.markers )
		{
			marker.ReleasePointonium();
		}
	}

	void Update()
	{
		if( this._delayLeft > 0f )
		{
			this._delayLeft -= TimeManager.deltaTime;
			return;
		}
	

		// Once the index reaches the marker count, the wave stops spawning.
		if( this._index < this.markers.Count  )
		{
			if( this.cascades )
			{
				// _timeLeft starts at zero, so the first cascaded pickup appears on the first
				// frame after the delay.
				this._timeLeft -= TimeManager.deltaTime;
				if( this._timeLeft <= 0f )
				{
					this.SpawnNextPointonium();
					this._index ++;
					
					this._timeLeft = this.cascadeTimeGap;
				}
			}
			else
			{
				for( int i = 0; i < this.markers.Count; i++ )
				{
					this._index = i;
					this.SpawnNextPointonium();
				}
				// Marks the wave as done so the loop does not run again next frame.
				this._index = this.markers.Count;
			}
		}
	}
	
	protected void SpawnNextPointonium()
	{
		PointoniumDataMarker marker = this.markers[this._index];
		marker.Spawn();
	}
}

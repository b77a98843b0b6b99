/*
 * Plays a pooled death effect for timeToLive seconds. Update counts down and, once below zero,
 * rearms the timer and returns the object to the ObjectPool. Reset restarts every listed child
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Weapons/Dot Death Anim")]
public class DotDeathAnim : MonoBehaviour {
    public float explosionForceFactor = 200f;
	public float timeToLive;
    public float zOffset = 0;
    public List<PooledAnimatedSprite> resetChildren;

	private float timeLeft;
    
	public void Start() {
		timeLeft = timeToLive;
	}

	public void Reset()
	{
		foreach(PooledAnimatedSprite child in resetChildren)
		{
			child.Reset();
            child.OnStart();
		}
	}
	
	void Update() {
		timeLeft -= TimeManager.deltaTime;
		if (timeLeft < 0) {
			timeLeft = timeToLive;
			ObjectPool.instance.PoolObject(this.gameObject);
		}
	}
}

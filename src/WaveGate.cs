/*
 * Carries only a minimum difficulty value; its Start and Update do nothing.
 */
using UnityEngine;


[AddComponentMenu("SYVEVO/Tilt to Live 2/Waves/Wave Gate")]
public class WaveGate : MonoBehaviour
{

	public int minimumDifficultyToAppear = 1;

	protected void Start()
	{
	}

	protected void Update()
	{
	}
}

/*
 * Stores a list of taunt messages as an asset and returns one at random. The int overload of
 * Random.Range excludes Count, so the index stays in range, but an empty list throws.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeTauntData
{
	public string message;
}

public class ChallengeTaunts : ScriptableObject
{
	public List<ChallengeTauntData> taunts;
	
	public string GetRandomTaunt()
	{
		int index = Random.Range( 0, taunts.Count );
		return taunts[index].message;
	}
}

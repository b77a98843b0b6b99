using UnityEngine;

/// <summary>
/// The difficulty level new enemy dots take their speed, aggro radius and turn speed from
/// (EnemyDotAI.SetDifficulty), kept within minDifficulty..maxDifficulty.
/// </summary>
public static class DifficultyCurveHandler
{
	public static int minDifficulty = 1;
	public static int maxDifficulty = 20;

	private static int _currentDifficulty = 1;

	/// <summary>
	/// Reads back clamped to the current range, so a value set before the range still comes out
	/// inside it.
	/// </summary>
	public static int currentDifficulty
	{
		get { return Mathf.Clamp(_currentDifficulty, minDifficulty, maxDifficulty); }
		set { _currentDifficulty = value; }
	}
}

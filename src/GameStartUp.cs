using UnityEngine;

/// <summary>
/// Level loading entry used by LoadScreenLogic.
/// </summary>
public class GameStartUp
{
	public static void LoadLevelAsync(string levelName)
	{
		Application.LoadLevelAsync(levelName);
	}
}

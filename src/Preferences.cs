using UnityEngine;

/// <summary>
/// Player options kept in PlayerPrefs. The "old school" flags pick the old-school variant of a
/// mode (levels "Classic_oldschool" / "CodeRed_oldschool" and their leaderboards); 1 means on,
/// 0 or missing means off.
/// </summary>
public static class Preferences
{
	private const string ClassicOldSchoolKey = "classic_oldschool";
	private const string CodeRedOldSchoolKey = "codered_oldschool";

	public static bool IsClassicOldSchool()
	{
		return PlayerPrefs.GetInt(ClassicOldSchoolKey, 0) != 0;
	}

	public static bool IsCodeRedOldSchool()
	{
		return PlayerPrefs.GetInt(CodeRedOldSchoolKey, 0) != 0;
	}
}

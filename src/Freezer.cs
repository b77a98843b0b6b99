/// <summary>
/// Holds game time (TimeManager.deltaTime) still from FreezeAll until UnfreezeAll, whatever
/// TimeManager.timeScale is set to in between. Unity time keeps running, so the boss intro's own
/// timers go on. Calls do not stack: one UnfreezeAll ends any number of FreezeAll.
/// </summary>
public static class Freezer
{
	public static void FreezeAll()
	{
		TimeManager.instance.heldByFreezer = true;
	}

	public static void UnfreezeAll()
	{
		TimeManager.instance.heldByFreezer = false;
	}
}

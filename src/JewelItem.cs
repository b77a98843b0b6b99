using UnityEngine;

/// <summary>
/// Jewels are the game's collectible gems, Pointonium (the markers call them jewels too).
/// The crate boss drops large ones when it is beaten; they sit where they drop until the player
/// collects them or they run out of time.
/// </summary>
public static class JewelItem
{
	private const float JewelTimeToLive = 5f;

	public static void CreateJewel(Vector3 position)
	{
		Pointonium.CreatePointonium(true, position, JewelTimeToLive, Vector3.zero, Vector3.zero);
	}
}

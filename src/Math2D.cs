using UnityEngine;

/// <summary>
/// 2D vector helpers.
/// </summary>
public static class Math2D
{
	/// <summary>
	/// The vector turned 90 degrees counter-clockwise, i.e. pointing to its left.
	/// </summary>
	public static Vector2 Perpendicular(Vector2 v)
	{
		return new Vector2(-v.y, v.x);
	}
}

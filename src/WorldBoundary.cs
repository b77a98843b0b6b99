using UnityEngine;

/// <summary>
/// The arena's edges, on the object tagged "worldBounds" (or "worldBoundsCalibration"): a box
/// centred on the object's position and as large as its scale, so Left is x minus half the x
/// scale. Play happens on the z = 0 plane.
/// </summary>
public class WorldBoundary : MonoBehaviour
{
	/// <summary>
	/// Set in the inspector: the part of the view's half-height cut off by the top letterbox,
	/// which ComboHighlighterScaler leaves out when it stretches to the view.
	/// </summary>
	public float topLetterBoxCutOff = 0f;

	public float Left
	{
		get { return transform.position.x - transform.lossyScale.x * 0.5f; }
	}

	public float Right
	{
		get { return transform.position.x + transform.lossyScale.x * 0.5f; }
	}

	public float Top
	{
		get { return transform.position.y + transform.lossyScale.y * 0.5f; }
	}

	public float Bottom
	{
		get { return transform.position.y - transform.lossyScale.y * 0.5f; }
	}

	public Vector3 GetRandomPositionInBoundary()
	{
		return new Vector3(Random.Range(Left, Right), Random.Range(Bottom, Top), 0f);
	}

	/// <summary>
	/// Points on an edge count as inside.
	/// </summary>
	public bool PointInBounds(Vector3 point)
	{
		return point.x >= Left && point.x <= Right && point.y >= Bottom && point.y <= Top;
	}
}

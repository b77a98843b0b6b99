/*
 * Marks a spot where a pointonium pickup is created on demand and held as a child of the marker.
 * Spawn creates the pickup and links it back to this marker. ReleasePointonium unparents it, but
 * only if it is still active and still linked to this marker, and always forgets it.
 */
using UnityEngine;

public class PointoniumDataMarker : MonoBehaviour
{
	public bool isLarge;
	public float timeToLive = 5f;

	public Vector3 initialVelocity = Vector3.zero;

	private Pointonium _jewel;

	void Start()
	{
		this._jewel = null;
	}

	void Update()
	{
	
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawCube( this.gameObject.transform.position, new Vector3(0.1f,0.1f,0.1f) );
	}


	public void Spawn()
	{
		GameObject diamond = Pointonium.CreatePointonium( this.isLarge, this.gameObject.transform.position, this.timeToLive, this.initialVelocity, Vector3.zero);
		// Parenting makes the pickup move with the marker until it is released.
		diamond.transform.parent = this.gameObject.transform;
		this._jewel = diamond.GetComponent<Pointonium>();
		this._jewel.markerLink = this.gameObject;
	}

	public void ReleasePointonium()
	{
		if( this._jewel != null && this._jewel.gameObject.activeSelf )
		{
			// The link check keeps this marker from unparenting a pickup that another marker has
			// since claimed.
			if( this._jewel.markerLink == this.gameObject )
			{
				this._jewel.gameObject.transform.parent = null;
			}
		}
		this._jewel = null;
	}

}

/*
 * Places the intro object along an iTween path at the fraction given by deltaTime, and only
 * updates when that value changes.
 */
using UnityEngine;

public class PlayerIntro : MonoBehaviour
{
	public float deltaTime;
	public GameObject playerIntroObject;
	public iTweenPath playerPath;
	public GameObject particlePrefab;
	
	[HideInInspector]
	public bool _editorInitialized = false;
	
	private float prevValue;
	
	void Start()
	{
	}
	
    void OnDrawGizmos()
    {
    }
	
    void Update()
    {
		// prevValue starts at 0, so a deltaTime of 0 is not applied until the value changes.
		if (prevValue != deltaTime)
		{
			iTween.PutOnPath(playerIntroObject, playerPath.nodes.ToArray(), deltaTime);
			prevValue = deltaTime;
		}
    }
	
	public void SpawnSkidTrails()
	{
		GameObject o = Instantiate(particlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Parented at the intro object's origin so the trail follows it.
		o.transform.parent = playerIntroObject.transform;
		o.transform.localPosition = Vector3.zero;
	}
		
}

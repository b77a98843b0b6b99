/*
 * Draws a small white cube gizmo at this object's position so spawn points show in the editor.
 */
using UnityEngine;

public class SpawnMarkerUtil : MonoBehaviour 
{
	void Start ()
    {	
	}
    
    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawCube(gameObject.transform.position, new Vector3(0.2f, 0.2f, 0.2f));
    }
	
	void Update ()
    {
	}
}

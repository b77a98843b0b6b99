/*
 * Pins the object to its world position from Start by restoring it every LateUpdate.
 */
using UnityEngine;

public class FreezePosition : MonoBehaviour 
{
    private Transform _trans;
    private Vector3 _origin;

	void Start ()
	{
        _origin = gameObject.transform.position;
        _trans = gameObject.transform;	
	}

    void LateUpdate()
    {
        _trans.position = _origin;
    }
}

/*
 * Forces world rotation to identity every LateUpdate, not to the rotation held at Start.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
    private Transform _trans;
    private Quaternion _origin;

    void Start()
    {
        _origin = Quaternion.identity;
        _trans = gameObject.transform;
    }

    void LateUpdate()
    {
        _trans.rotation = _origin;
    }
}

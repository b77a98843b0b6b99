/*
 * Each frame, casts a ray along this object's rotated +x axis from its position at z = 0, then
 * scales x so the beam reaches the first hit on the solid collider layer.
 */
using UnityEngine;

public class LaserBeamStretcher : MonoBehaviour 
{
	private float _originalBeamXSize;
    
    void Start ()
    {
        // Local collider width, the length at scale 1: width 0.5 and a hit 4 units away give x
        // scale 8.
        _originalBeamXSize = gameObject.GetComponent<BoxCollider>().size.x;
    }
    
    void Update ()
    {
        UpdateLaserLength();
    }
    
    void UpdateLaserLength()
    {
        // Find closest collider
        float nearestDistance = GetClosestCollider();
        // Figure out the x scale
        float length = nearestDistance / _originalBeamXSize;
        // With no hit within 100 units, the distance is -1 and the beam shrinks to zero.
        if ( nearestDistance < 0 )
        {
            length = 0;
        }
        // Set the scale
        Vector3 scale = new Vector3(length, 1, 1);
        gameObject.transform.localScale = scale;
    }

    float GetClosestCollider()
    {
        Vector3 direction = gameObject.transform.rotation * Vector3.right;
        RaycastHit hitinfo;
        Vector3 pos = gameObject.transform.position;
        // Zeroing z keeps the ray in the z = 0 plane, whatever the beam's own depth.
        pos.z = 0f;
        
        int layerMask = 1<<LayerMask.NameToLayer("solidColliderCollisionLayer");
        
        if ( Physics.Raycast(pos, direction.normalized, out hitinfo, 100f, layerMask) )
        {
            Vector3 endPoint = hitinfo.point;
            return (endPoint - pos).magnitude;
        }
        
        return -1;
    }
}

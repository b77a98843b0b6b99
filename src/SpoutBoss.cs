/*
 * Places the boss at a random height within the left wall collider's vertical extent, then moves
 * it right at speed using TimeManager.deltaTime. It destroys itself when it leaves the right
 * wall's trigger.
 */
using UnityEngine;

public class SpoutBoss : MonoBehaviour 
{
	public float speed;
    
    private Vector3 direction = Vector3.right;

	void Start ()
    {
        GameObject wall = GameObject.FindGameObjectWithTag("leftWall");
        Vector3 pos = gameObject.transform.position;
        pos.y = wall.transform.position.y + Random.Range(-wall.collider.bounds.extents.y, wall.collider.bounds.extents.y);
        gameObject.transform.position = pos;
	}
	
	void Update ()
    {
        gameObject.transform.position += direction * speed * TimeManager.deltaTime;
	}
    
    void OnTriggerExit (Collider other)
    {
        if ( other.gameObject.CompareTag("rightWall") )
        {
            Destroy ( gameObject );
        }
    }
}

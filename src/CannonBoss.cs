/*
 * Moves travelingContainer back and forth between two end points with iTween, and destroys this
 * object once lifeTime runs out. Each finished move calls back the next method by name on this
 * object. Start and ReachedPoint1 both head to endPoint2, and ReachedPoint2 heads to endPoint1, so
 * the container bounces between the points with easeInOutBack, taking travelTime per leg.
 */
using UnityEngine;

public class CannonBoss : MonoBehaviour {

    public GameObject endPoint1;
    public GameObject endPoint2;
	public GameObject travelingContainer;
    public float travelTime;
    public float lifeTime;

	// Use this for initialization
	void Start () 
    {
		iTween.MoveTo(
            travelingContainer, iTween.Hash("position", endPoint2.transform.position, 
            "time", travelTime, "easetype", iTween.EaseType.easeInOutBack,
            "oncomplete", "ReachedPoint2", "oncompletetarget", gameObject)
		);
	}
	
    void ReachedPoint1()
    {
		iTween.MoveTo(
            travelingContainer, iTween.Hash("position", endPoint2.transform.position, 
            "time", travelTime, "easetype", iTween.EaseType.easeInOutBack,
            "oncomplete", "ReachedPoint2", "oncompletetarget", gameObject)
        );
    }

    void ReachedPoint2()
    {
        iTween.MoveTo(
            travelingContainer, iTween.Hash("position", endPoint1.transform.position,
            "time", travelTime, "easetype", iTween.EaseType.easeInOutBack,
            "oncomplete", "ReachedPoint1", "oncompletetarget", gameObject)
        );
    }

	// Update is called once per frame
	void Update () 
    {
        // Counted with TimeManager.deltaTime. For example, lifeTime 10 with travelTime 2 allows
        // about five legs before removal.
        lifeTime -= TimeManager.deltaTime;

        if (lifeTime < 0.0f)
        {
            Destroy(gameObject);
        }
	}
}

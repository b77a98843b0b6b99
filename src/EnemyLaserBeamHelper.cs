/*
 * Keeps a laser beam's origin and impact sprites in step with this component: they show when it is
 * enabled, hide when it is disabled and are destroyed with it. SetupBeamSprites moves both under
 * this object's parent, so they stop following this object's transform. PositionImpactSprite
 * places the impact sprite at a world position.
 */
using UnityEngine;

public class EnemyLaserBeamHelper : MonoBehaviour {

    public GameObject originSprite;
    public GameObject beamSprite;
    public GameObject impactSprite;

	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        originSprite.SetActive(true);
        impactSprite.SetActive(true);
    }

    void OnDisable()
    {
        originSprite.SetActive(false);
        impactSprite.SetActive(false);
    }

    void OnDestroy()
    {
        Destroy(originSprite);
        Destroy(impactSprite);
    }

	// Update is called once per frame
	void Update () 
    {
	}

    public void PositionImpactSprite(Vector3 pos)
    {
        impactSprite.transform.position = pos;
    }

    public void SetupBeamSprites()
    {
        // After reparenting, the sprites are no longer children of this object, so OnDestroy has
        // to remove them explicitly.
        originSprite.transform.parent = gameObject.transform.parent;
        impactSprite.transform.parent = gameObject.transform.parent;
    }
}

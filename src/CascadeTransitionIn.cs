/*
 * Plays one named animation on each listed object in turn, using scaled time. The first plays once
 * initialDelay has passed, then one more plays every gapDelay seconds, and each is removed from
 * the list as it starts. When the list is empty, the whole GameObject holding this component is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CascadeTransitionIn : MonoBehaviour
{
    public float initialDelay;
    public float gapDelay;

    private float initialTimeLeft;
    private float gapDelayLeft;

    public List<GameObject> _cascadedObjects;
    public string animationName;

    // Use this for initialization
    void Start()
    {
        initialTimeLeft = initialDelay;
        // The first object plays as soon as the initial delay ends.
        gapDelayLeft = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        initialTimeLeft -= Time.deltaTime;

        if(initialTimeLeft <= 0.0f)
        {
            initialTimeLeft = 0.0f;
            gapDelayLeft -= Time.deltaTime;

            if(gapDelayLeft <= 0.0f)
            {
                StartAnimationForObject();
                gapDelayLeft = gapDelay;
            }
        }
	}

    void StartAnimationForObject()
    {
        // The list must hold at least one entry, because the count is checked only after a
        // removal.
        GameObject obj = _cascadedObjects[0];
        obj.animation.Play(animationName);
        _cascadedObjects.RemoveAt(0);

        if(_cascadedObjects.Count == 0)
        {
            Destroy(gameObject);
        }
    }
}

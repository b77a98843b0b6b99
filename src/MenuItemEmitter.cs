/*
 * Polls the circle menu every frame and raises "OnMainMenuChanged" whenever the centered object
 * differs from last frame's.
 */
using UnityEngine;

public class MenuItemEmitter : MonoBehaviour {

    public UICenterOnChildCircle childManager;

    private GameObject lastObject;

	#region Lifecycle
    void Start()
    {
        // Starting from null makes the first centered object raise the message.
        lastObject = null;
    }

	void Update ()
    {
        if (childManager.centeredObject != lastObject)
	    {
	        Messenger<GameObject>.Invoke("OnMainMenuChanged", childManager.centeredObject);
	    }

        lastObject = childManager.centeredObject;
	}
    #endregion
}

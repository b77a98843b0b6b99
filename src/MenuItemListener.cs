using UnityEngine;

/// <summary>
/// Shows its object when the menu centres targetItem and hides it otherwise.
/// </summary>
public class MenuItemListener : MonoBehaviour {

    public GameObject targetItem;

    //listening starts on Awake and stops on destroy, not on enable or disable
    public void SetupEvents()
    {
        Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
    }

    public void RemoveEvents()
    {
        Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
    }

    void Awake()
    {
        SetupEvents();
    }

    void OnDestroy()
    {
        RemoveEvents();
    }

    #region Events
    private void OnItemChange(GameObject newlyActiveObject)
    {
        //if we are the target, make sure we are visible and play intro animation, also when a hide is pending
        if (newlyActiveObject == targetItem && (!gameObject.activeInHierarchy || IsInvoking("DisableFromScroll")))
        {
            CancelInvoke("DisableFromScroll");
            gameObject.SetActive(true);
            gameObject.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
        }
        //if we are not the target, make sure we are not visible and hide
        else if (newlyActiveObject != targetItem && gameObject.activeInHierarchy)
        {
            gameObject.BroadcastMessage("TransitionOut", SendMessageOptions.DontRequireReceiver);
            // Waits 0.25 seconds so the out transition can play before deactivating.
            Invoke("DisableFromScroll", 0.25f);
        }     
    }

    private void DisableFromScroll()
    {
        gameObject.SetActive(false);
    }
    #endregion
}

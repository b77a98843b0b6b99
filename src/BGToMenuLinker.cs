using UnityEngine;

/// <summary>
/// Turns a centred menu item into a game-mode change message when that item is its target.
/// </summary>
public class BGToMenuLinker : MonoBehaviour {

    public GameObject targetItem;
    public GameType gameMode;

    #region Events
    private void OnItemChange(GameObject newlyActiveObject)
    {
        if (newlyActiveObject == targetItem)
        {
            Messenger<GameType>.Invoke("OnMainMenuChangedGameMode", gameMode);
        }
    }
    #endregion

    /// <summary>
    /// Listening is started and stopped by the caller, not on enable or destroy.
    /// </summary>
    public void SetupEvents()
    {
        Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
    }

    public void RemoveEvents()
    {
        Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
    }
}

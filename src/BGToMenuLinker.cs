/*
 * Turns menu centering into a game-mode message. When "OnMainMenuChanged" reports targetItem as
 * centered, it broadcasts "OnMainMenuChangedGameMode" with gameMode, the message BGFader listens
 * for.
 */
using UnityEngine;

public class BGToMenuLinker : MonoBehaviour {

    public GameObject targetItem;
    public GameType gameMode;

    #region Events
    private void OnItemChange(GameObject newlyActiveObject)
    {
        // Other centered objects are ignored, so one linker per menu item maps each item to its
        // mode.
        if (newlyActiveObject == targetItem)
        {
            Messenger<GameType>.Invoke("OnMainMenuChangedGameMode", gameMode);
        }
    }
    #endregion

    /// <summary>
    /// Listening starts on Awake and stops on destroy, not on enable or disable.
    /// </summary>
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
}

/*
 * Fades background objects to match the selected game mode. On each "OnMainMenuChangedGameMode"
 * message it walks every entry and calls FadeIn on the BGFadeListener of entries whose
 * listenerType equals the new mode and FadeOut on the rest.
 */
using UnityEngine;

public class BGFader : MonoBehaviour {

    public BGEntry[] entries = null;

    private BGEntry _currentItem;

    #region Lifecycle
    void Awake()
    {
        Messenger<GameType>.AddListener("OnMainMenuChangedGameMode", OnItemChange);
    }

    void OnDestroy()
    {
        Messenger<GameType>.RemoveListener("OnMainMenuChangedGameMode", OnItemChange);
    }
    #endregion

    void Start () {
	
	}

    #region Events
    //fade in the bg object of the new mode, fade out all others
    private void OnItemChange(GameType newMode)
    {
        foreach (BGEntry entry in entries)
        {
            if (entry.listenerType == newMode)
            {
                // Every matching entry fades in, so more than one background can be shown for the
                // same mode.
                entry.targetObjectToFade.GetComponent<BGFadeListener>().FadeIn();
            }
            else
            {
                entry.targetObjectToFade.GetComponent<BGFadeListener>().FadeOut();
            }
        }
    }
    #endregion

	void Update () {
	
	}

    #region Helper Objects
    /// <summary>
    /// Serializable so the entries array can be filled in the Unity inspector.
    /// </summary>
    [System.Serializable]
    public class BGEntry
    {
        [SerializeField]
        public GameObject targetObjectToFade;

        [SerializeField]
        public GameType listenerType;
    }
    #endregion
}

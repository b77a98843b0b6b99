/*
 * Hides targetObject until its LeaderboardModel reports loaded, then shows it, plays TransitionIn,
 * and deactivates this helper.
 */
using UnityEngine;

public class LeaderboardLoaderHelper : MonoBehaviour {

    public LeaderboardModel targetModel;
    public GameObject targetObject;

    private bool _loaded;

    void Awake()
    {
        Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded); 
    }

    /// <summary>
    /// The load event can arrive before Start, since the listener is added in Awake; _loaded keeps
    /// a shown target from being hidden again.
    /// </summary>
    void Start()
    {
        if (!_loaded)
        {
            targetObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }

    private void OnLeaderboardLoaded(LeaderboardModel model)
    {
        // The load message is shared by all models, so others are ignored.
        if (targetModel != model)
        {
            return;
        }

        targetObject.SetActive(true);
        targetObject.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);

        // Removing this handler first keeps the re-invoke from coming back here. Listeners whose
        // Awake ran during the activation above receive the message they missed.
        Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
        Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", model);

        gameObject.SetActive(false);
        _loaded = true;
    }
}

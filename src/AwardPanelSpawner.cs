/*
 * Builds the award panel for one game type and tier when the first "SetAwardMetaData" message
 * arrives. A tier with no awards gets a completed panel at the top mount. A tier with exactly
 * three awards is committed and gets one panel per mount, appearing one after another at
 * staggerTime steps. Each panel's prefab depends on the award's unlock state, and every listed
 * award is marked viewed when this object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardPanelSpawner : MonoBehaviour 
{
    public GameObject topPoint;
    public GameObject midPoint;
    public GameObject bottomPoint;
    public GameObject awardPrefab;
    public GameObject awardProgressPrefab;
    public GameObject awardOldPrefab;
    public GameObject awardLockedPrefab;
    public GameObject completedPrefab;
    public float staggerTime = .1f;
    public GameType gameType;
    public int awardTier = 1;

    private List<AwardDataComponent> _awards;
    private bool _awardsSpawned;

    void Awake()
    {
        Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
    }
    void Start()
    {
    }

    void OnDestroy()
    {
        MarkAwardsAsViewed();
        CancelInvoke();
        Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
    }

    void Update() 
    {
    }

    private void SetupAwardMetaData(GameType gt, int tier)
    {
        gameType = gt;
        awardTier = tier;

        // Only the first message spawns panels; later messages update gameType and awardTier but
        // spawn nothing.
        if (!_awardsSpawned)
        {
            OrganizeAwards();
        }
    }

    public void OrganizeAwards()
    {
        _awardsSpawned = true;
        _awards = AwardManager.instance.GetAwardsForTier(gameType, awardTier);
        // Any count other than zero or three spawns nothing, but the list is still kept so
        // OnDestroy can mark it viewed.
        if (_awards.Count == 0)
        {
            Invoke("SetupCompleted", staggerTime);
        }
        else if (_awards.Count == 3)
        {
            CommitAwards();

            // With the default staggerTime of 0.1, the top, middle and bottom panels appear at
            // 0.1, 0.2 and 0.3 seconds.
            Invoke("SetupTop", staggerTime * 1);
            Invoke("SetupMid", staggerTime * 2);
            Invoke("SetupBottom", staggerTime * 3);
        }
    }

    private void MarkAwardsAsViewed()
    {
        // _awards is still null if no metadata message arrived before destruction.
        if (_awards == null)
        {
            return;
        }

        foreach (AwardDataComponent data in _awards)
        {
            data.MarkAsViewed();
        }
    }

    private void CommitAwards()
    {
        foreach (AwardDataComponent data in _awards)
        {
            data.Commit();
        }
    }

    private void SetupTop()
    {
        SetupAward(topPoint, _awards[0]);
    }

    private void SetupMid()
    {
        SetupAward(midPoint, _awards[1]);
    }

    private void SetupBottom()
    {
        SetupAward(bottomPoint, _awards[2]);
    }

    private void SetupAward(GameObject mountPoint, AwardDataComponent data)
    {
        GameObject awardGO = null;

        // Branches are checked in this order: unlocked this session, unlocked earlier, locked but
        // progress-based, then plain locked. Only the progress prefab sets the ID on an
        // AwardProgressView instead of an AwardView.
        if (data.unlocked && data.UnlockedThisSession)
        {
            awardGO = Instantiate(awardPrefab) as GameObject;
            awardGO.GetComponentInChildren<AwardView>().awardID = data.id;

        }
        else if (data.unlocked)
        {
            awardGO = Instantiate(awardOldPrefab) as GameObject;
            awardGO.GetComponentInChildren<AwardView>().awardID = data.id;
        }
		else if (data.progressBased)
		{
			awardGO = Instantiate(awardProgressPrefab) as GameObject;
			awardGO.GetComponentInChildren<AwardProgressView>().awardID = data.id;
		}
        else
        {
            awardGO = Instantiate(awardLockedPrefab) as GameObject;
            awardGO.GetComponentInChildren<AwardView>().awardID = data.id;
        }
        PendantMountSwitcher pendantMounter = awardGO.GetComponentInChildren<PendantMountSwitcher>();
        if (pendantMounter != null)
        {
            pendantMounter.awardID = data.id;

        }
        awardGO.transform.parent = mountPoint.transform;
        awardGO.transform.localPosition = Vector3.zero;

        // The award data is sent after the panel is parented and placed. TransitionIn then goes to
        // the panel and its children, and objects without that method are skipped.
        Messenger<AwardDataComponent>.Invoke("SetAwardViewData", data);
        awardGO.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
    }

    private void SetupCompleted()
    {
        GameObject awardGO = Instantiate(completedPrefab) as GameObject;
        awardGO.transform.parent = topPoint.transform;
        awardGO.transform.localPosition = Vector3.zero;

        Messenger<GameType>.Invoke("SetAwardCompletedGameTypeData", gameType);
        awardGO.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
    }
}

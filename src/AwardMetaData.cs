/*
 * Stores the game type and tier from the latest "SetAwardMetaData" message. The listener is added
 * in Awake and removed in OnDestroy, so the messenger holds no handler for a destroyed object.
 */
using UnityEngine;

public class AwardMetaData : MonoBehaviour 
{
    public GameType gameType;
    public int awardTier;

    void Awake()
    {
        Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
    }

    void OnDestroy()
    {
        Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
    }

    private void SetupAwardMetaData(GameType gt, int tier)
    {
        gameType = gt;
        awardTier = tier;
    }
	
    void Start () 
    {
	}
    
    // Update is called once per frame
    void Update () 
    {
	}
}

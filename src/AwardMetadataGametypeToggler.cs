/*
 * Deactivates its own object when a "SetAwardMetaData" message names a game type other than the
 * configured one. A matching type leaves the object as it is, so this component does not turn the
 * object back on.
 */
using UnityEngine;

public class AwardMetadataGametypeToggler : MonoBehaviour 
{
    public GameType gameType;

    void Awake()
    {
        Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void OnDestroy()
    {
        Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
    }

    private void SetupAwardMetaData(GameType gt, int tier)
    {
        if (gt != gameType)
        {
            gameObject.SetActive(false);
        }
    }
	
    void Start () 
    {
	}
    
    // Update is called once per frame
    void Update () 
    {
	}
}

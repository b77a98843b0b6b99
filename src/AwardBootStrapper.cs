using UnityEngine;

/// <summary>
/// Opens the award screen and gives its logic the game type and current tier.
/// </summary>
public class AwardBootStrapper : MonoBehaviour 
{
    public GameType gameTypeToLoad;
    // Use this for initialization
    void Start () 
    {
        GameObject awardScreen = ScreenManager.instance.AddScreen("UI_AwardScreen");
        AwardScreenLogic asl = awardScreen.GetComponent<AwardScreenLogic>();
        asl.gameType = gameTypeToLoad;
        asl.awardTier = AwardManager.instance.GetCurrentTier(gameTypeToLoad);
    }
    
    // Update is called once per frame
    void Update () 
    {
	}
}

/*
 * Stores the game type and tier from "SetAwardMetaData". On click, it checks whether every award
 * in that tier is unlocked, pops the current screen and adds the level-up or game-over screen
 * after panelDelay. It then re-broadcasts the stored metadata so listeners on the new screen get
 * the same values.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardNextButton : ButtonBase
{
    public float panelDelay = .25f;
    private GameType _gameType;
    private int _awardTier;

    void Awake()
    {
        Messenger<GameType, int>.AddListener("SetAwardMetaData", SetupAwardMetaData);
    }

    void OnDestroy()
    {
        CancelInvoke();
        Messenger<GameType, int>.RemoveListener("SetAwardMetaData", SetupAwardMetaData);
    }

    protected override void _OnClick()
    {
        List<AwardDataComponent> awards = AwardManager.instance.GetAwardsForTier(_gameType, _awardTier);
        bool completedTier = true;
        foreach(AwardDataComponent award in awards)
        {
            if (!award.unlocked)
            {
                completedTier = false;
                break;
            }
        }

        // An empty list would leave completedTier true after the loop, so a tier with no awards
        // counts as not completed.
        if (awards.Count == 0)
        {
            completedTier = false;
        }

        ScreenManager.instance.PopScreen();

        if (completedTier)
        {
            ScreenManager.instance.AddScreen("UI_LevelUp", panelDelay);
        }
        else
        {
            ScreenManager.instance.AddScreen("UI_GameOver", panelDelay);
        }
        Messenger<GameType, int>.Invoke("SetAwardMetaData", _gameType, _awardTier);
    }

    private void SetupAwardMetaData(GameType gt, int tier)
    {
        _gameType = gt;
        _awardTier = tier;
    }
}

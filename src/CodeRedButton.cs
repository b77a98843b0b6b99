/*
 * On click, when the child JewelDimmer is lit or there is none, chooses the CodeRed level or its
 * old-school variant, logs the choice, and queues the position screen after nextScreenDelay.
 */
using UnityEngine;

public class CodeRedButton : ButtonBase
{
    public float nextScreenDelay = .5f;
    protected override void _OnClick()
    {
        //if the jewel is lit, we can choose it. Otherwise, do nothing.
        if (IsLit())
        {
            UIState.Instance.LevelToLoad = "CodeRed";
            // The old-school preference overrides the default level name set just above.
            if (Preferences.IsCodeRedOldSchool())
            {
                UIState.Instance.LevelToLoad = "CodeRed_oldschool";
                SocialGamingManager.logEvent("selected_codered_oldschool", false);
            }
            else
            {
                SocialGamingManager.logEvent("selected_codered", false);
            }

            ScreenManager.instance.AddScreen("UI_AssumeThePosition", nextScreenDelay);
        }
    }

    private bool IsLit()
    {
        JewelDimmer jewel = gameObject.GetComponentInChildren<JewelDimmer>();

        if (jewel != null)
        {
            return jewel.IsLit();
        }

        // Without a JewelDimmer the button is always treated as lit.
        return true;
    }
}

using UnityEngine;

/// <summary>
/// Starts Classic mode, or the tutorial if the player has never finished it.
/// </summary>
public class ClassicButton : ButtonBase
{
    public float nextScreenDelay = .5f;

    protected override void _OnClick()
    {
        //if the jewel is lit, we can choose it. Otherwise, do nothing.
        if (IsLit())
        {
            //If they have seen the tutorial, go to the game. If not, go to the tutorial.
            int tutComplete = PlayerPrefs.GetInt("tutcomplete", 0);
            
            // The tutorial flag is read from PlayerPrefs; 0 or missing means the tutorial has not
            // been seen.
            if(tutComplete == 0)
            {
                UIState.Instance.LevelToLoad = "Tutorial";
            }
            else
            {
                UIState.Instance.LevelToLoad = "Classic";
                // The old-school variant overrides the plain Classic level.
                if(Preferences.IsClassicOldSchool())
                {
                    UIState.Instance.LevelToLoad = "Classic_oldschool";
                }
            }

            // The level stored above is loaded through the next screen, after nextScreenDelay.
            ScreenManager.instance.AddScreen("UI_AssumeThePosition",nextScreenDelay);

            if(Preferences.IsClassicOldSchool())
            {
                SocialGamingManager.logEvent("selected_classic_oldschool", false);
            }
            else
            {
                SocialGamingManager.logEvent("selected_classic", false);
            }
        }
    }

    /// <summary>
    /// With no JewelDimmer child the button always counts as lit.
    /// </summary>
    private bool IsLit()
    {
        JewelDimmer jewel = gameObject.GetComponentInChildren<JewelDimmer>();

        if (jewel != null)
        {
            return jewel.IsLit();
        }

        return true;
    }
}

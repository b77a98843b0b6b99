using UnityEngine;

public class HelpButton : ButtonBase {

    /// <summary>
    /// Opens help and unlocks the help award, but only while the jewel is lit.
    /// </summary>
    protected override void _OnClick()
    {
        //if the jewel is lit, we can choose it. Otherwise, do nothing.
        if (IsLit())
        {
            ScreenManager.instance.AddScreen("UI_HelpScreen");
            SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_SEEK_HELP, true);
        }
    }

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

using UnityEngine;

/// <summary>
/// Opens the named screen after delay seconds. Opening "UI_CreditsScreen" also unlocks the
/// AWARD_CULPRITS award.
/// </summary>
public class GenericGoToScreenButton : ButtonBase
{
	public string targetScreenName;
	public float delay;
	
	protected override void _OnClick ()
	{
		ScreenManager.instance.AddScreen(targetScreenName, delay);
		
		if(targetScreenName == "UI_CreditsScreen")
		{
			SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_CULPRITS, true);
		}
	}
}

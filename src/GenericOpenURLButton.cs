using UnityEngine;

/// <summary>
/// Logs a click event named after the URL, then opens that URL.
/// </summary>
public class GenericOpenURLButton : ButtonBase
{
	public string url;

	protected override void _OnClick ()
	{
		SocialGamingManager.logEvent("clicked_" + url);
		Application.OpenURL(url);
	}
}

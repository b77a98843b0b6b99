using UnityEngine;

/// <summary>
/// Broadcasts its panelIndex so that HelpPanelsHandler can switch panels.
/// </summary>
public class HelpShowPanelButton : ButtonBase {

	public int panelIndex;

	protected override void _OnClick () {
		Messenger<int>.Invoke("helpPanelButtonClicked", panelIndex);
	}
}

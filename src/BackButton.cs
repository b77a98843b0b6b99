/*
 * Closes owningScreen when clicked. Start calls SetListenToEscape(true) on the ButtonBase.
 */
using UnityEngine;

public class BackButton : ButtonBase {
	public GameScreen owningScreen;
	
	void Start() {
		SetListenToEscape(true);
	}
	
	protected override void _OnClick ()
	{
		owningScreen.ExitScreen();
	}
}

using UnityEngine;

/// <summary>
/// Closes the assigned GameScreen when clicked.
/// </summary>
public class GenericExitButton : ButtonBase {
	public GameScreen screen;

	protected override void _OnClick ()
	{
		screen.ExitScreen();
	}
}

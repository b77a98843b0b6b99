/// <summary>
/// Menu state that outlives the menu screens: the level chosen on the main menu, loaded once
/// the player has picked a grip (AssumePositionStartButton).
/// </summary>
public class UIState
{
	private static UIState _instance;

	public static UIState Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UIState();
			}
			return _instance;
		}
	}

	public string LevelToLoad { get; set; }
}

// The two game modes. Names are persisted (PlayerPrefs keys, analytics): keep the spelling.
public enum GameType
{
	Classic = 0,
	CodeRed = 1
}

// Leaderboards the game submits to; SocialGamingManager maps each to its leaderboard id.
public enum GameLeaderboard
{
	Classic,
	CodeRed,
	TotalGamesPlayed,
	TotalTimePlayed,
	LongestGame,
	BestCombo,
	MostTricks,
	ClassicOldSchool,
	CodeRedOldSchool
}

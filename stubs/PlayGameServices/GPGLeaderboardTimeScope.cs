// Stand-in for Prime31 Play Game Services' GPGLeaderboardTimeScope: the span a leaderboard covers.
public enum GPGLeaderboardTimeScope
{
    Today,
    ThisWeek,
    AllTime
}

// Stand-in for Prime31 Play Game Services' GPGScore: one ranked row of a loaded leaderboard.
public class GPGScore
{
    public string leaderboardId;
    public string playerId;
    public string displayName;
    public double rank;
    public long value;
}

// Stand-in for Prime31 Play Game Services' GPGAchievementMetadata: an achievement's steps and state.
public class GPGAchievementMetadata
{
    public string achievementId;
    public int completedSteps;
    public int numberOfSteps;
    // 0 unlocked, 1 revealed, 2 hidden.
    public int state;
}

// Award ids for the boss awards. Numbered from 200 so they never meet the literal ids
// (2..48) passed to AwardListener elsewhere, nor AwardID (100 up).
public static class OpenIABAwards
{
	public const int BEAT_FIRST_BOSS = 200;
	public const int BEAT_BOSS_IN_NEW_GAME_PLUS = 201;
	public const int BEAT_ANY_BOSS = 202;
	public const int BEAT_TEN_BOSSES = 203;
	public const int BEAT_FIVE_BOSS_FIVE_TIMES = 204;
	public const int DEFUSE_DOTBOMB = 205;
}

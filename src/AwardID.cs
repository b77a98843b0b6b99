// Award ids for the combo awards. Numbered from 100 so they never meet the literal ids
// (2..48) passed to AwardListener elsewhere, nor OpenIABAwards (200 up).
public static class AwardID
{
	public const int COMBO = 100;
	public const int COMBO_BREAKER = 101;
	public const int COMBO_MASTER = 102;
	public const int COMBO_FINISHER = 103;
	public const int DOUBLE_COMBO_FINISHER = 104;
	public const int TRIPLE_BOUNCE = 105;
	public const int HES_ON_FIRE = 106;
	public const int DEEP_COVER = 107;
}

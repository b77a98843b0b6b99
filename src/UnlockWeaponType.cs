// The weapon an award tier unlocks; None when the tier unlocks nothing.
public enum UnlockWeaponType
{
	None,
	BrilliantDisguise,
	GoldenSpy,
	LaserMace,
	PickyPunisher
}

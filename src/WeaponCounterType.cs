// The weapon a KillCounter counts kills for. Names go to analytics: keep the spelling.
public enum WeaponCounterType
{
	Nuke,
	MagicMissile,
	Laser,
	DeathLaser,
	Brimstone,
	Mace,
	DotCostume,
	MarkAndExecute,
	DotBombBoss
}

// Steps of a boss encounter's intro (BossEncounterSpawner).
public enum EncounterState
{
	fadeIn,
	dramaticPause,
	dramaticPause2,
	fadeOut,
	bossIntro
}

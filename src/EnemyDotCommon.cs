// Holds the enemy dot's state enum (also known as EnemyState, see EnemyState.cs).
public class EnemyDotCommon
{
	public enum State
	{
		DefaultState,
		Inactive,
		CustomBehavior,
		NotInArena
	}
}

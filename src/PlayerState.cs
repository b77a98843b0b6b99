// State of the player's dot.
public enum PlayerState
{
	Active,
	Invincible,
	Crashing
}

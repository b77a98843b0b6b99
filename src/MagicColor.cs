// Colour of a magic missile pick-up.
public enum MagicColor
{
	Blue,
	Green,
	Yellow,
	Purple
}

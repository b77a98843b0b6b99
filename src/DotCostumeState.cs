// Which way the costumed dot faces (or whether it rests or dies); picks its animation clip.
public enum DotCostumeState
{
	AtRest,
	North,
	NorthEast,
	East,
	SouthEast,
	South,
	SouthWest,
	West,
	NorthWest,
	Dying
}

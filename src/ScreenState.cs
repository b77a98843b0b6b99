// Transition state of a GameScreen.
public enum ScreenState
{
	OffScreen,
	TransOn,
	Active,
	TransOff,
	Dead
}

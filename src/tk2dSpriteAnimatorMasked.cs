/// <summary>
/// The tk2d sprite animator used for sprites drawn through a mask (the Brilliant Disguise
/// costume); it is driven like any tk2dSpriteAnimator (SetFrame).
/// </summary>
public class tk2dSpriteAnimatorMasked : tk2dSpriteAnimator
{
}

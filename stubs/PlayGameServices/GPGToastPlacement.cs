// Stand-in for Prime31 Play Game Services' GPGToastPlacement: where the service's toasts appear.
public enum GPGToastPlacement
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center
}

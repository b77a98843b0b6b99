// Stand-in for Fabric's EventAction: what a posted audio event asks for.
namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound,
        PauseSound,
        UnpauseSound,
        SetVolume
    }
}

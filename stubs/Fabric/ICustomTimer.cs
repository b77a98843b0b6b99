// Stand-in for Fabric's ICustomTimer: a clock the game hands to Fabric.
namespace Fabric
{
    public interface ICustomTimer
    {
        float Get();
    }
}

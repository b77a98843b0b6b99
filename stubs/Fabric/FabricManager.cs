// Stand-in for Fabric's FabricManager: keeps the custom timer the game registers.
namespace Fabric
{
    public class FabricManager
    {
        static FabricManager _instance;

        static FabricManager()
        {
            UnityEngine.Engine.Resetting += () => _instance = null;
        }

        public static FabricManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FabricManager();
                }
                return _instance;
            }
        }

        // Host: the timer last registered, or null.
        public ICustomTimer customTimer;

        public void RegisterCustomTimer(ICustomTimer customTimer)
        {
            this.customTimer = customTimer;
        }
    }
}

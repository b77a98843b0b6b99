// Stand-in for Fabric's GetDynamicMixer: hands out the one DynamicMixer, made when first asked.
namespace Fabric
{
    public class GetDynamicMixer
    {
        static DynamicMixer _instance;

        static GetDynamicMixer()
        {
            UnityEngine.Engine.Resetting += () => _instance = null;
        }

        public static DynamicMixer Instance()
        {
            if (_instance == null)
            {
                _instance = new DynamicMixer();
            }
            return _instance;
        }
    }
}

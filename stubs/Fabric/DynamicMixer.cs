// Stand-in for Fabric's DynamicMixer: records the mixer preset switched to; mixes nothing.
namespace Fabric
{
    public class DynamicMixer
    {
        // Host: the preset last switched to, or null.
        public string currentPreset;

        public void SwitchPreset(string fromPresetName, string toPresetName)
        {
            currentPreset = toPresetName;
        }
    }
}

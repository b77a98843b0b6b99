// Stand-in for UnityEngine.LayerMask: layer names given indices as they are first asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private const int FirstUserLayer = 8;
        private const int LayerCount = 32;

        // Unity's built-in layers; other names get the next free user layer and keep it for the process.
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 }
        };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            int layer;
            if (layers.TryGetValue(layerName, out layer))
                return layer;
            layer = FirstUserLayer;
            while (layers.ContainsValue(layer))
                layer++;
            if (layer >= LayerCount)
                return -1;
            layers[layerName] = layer;
            return layer;
        }
    }
}

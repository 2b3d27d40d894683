// Stand-in for Unity's UnityEngine.LayerMask: layer names to numbers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; a project layer gets the next free user slot (8 up) on first look-up.
        private static readonly List<string> _names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
        };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int index = _names.IndexOf(layerName);
            if (index < 0 && _names.Count < 32)
            {
                _names.Add(layerName);
                index = _names.Count - 1;
            }
            return index;
        }
    }
}

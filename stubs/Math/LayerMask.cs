// Stand-in for UnityEngine.LayerMask (a 32-bit layer set; layer names come from a table the host fills).
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Layer names by index, as the project's tag manager would hold them; empty = unnamed.
        public static string[] LayerNames = CreateDefaultLayerNames();

        [JsonProperty("m_Bits")]
        private int m_Mask;

        private static string[] CreateDefaultLayerNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++)
                names[i] = "";
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        [JsonIgnore]
        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static string LayerToName(int layer)
        {
            string[] names = LayerNames;
            if (names == null || layer < 0 || layer >= names.Length || layer >= 32)
                return "";
            return names[layer] ?? "";
        }
    }
}

// Stand-in for UnityEngine's LightmapSettings and LightmapData (the engine can't be had): the
// scene's lightmaps kept as values; nothing is lit.
namespace UnityEngine
{
    /// <summary>Only carried from and back to LightmapSettings: no value is named.</summary>
    public enum LightmapsMode { }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }

    public static class LightmapSettings
    {
        static LightmapData[] s_lightmaps = new LightmapData[0];

        /// <summary>A copy of the array each way, as the engine hands it.</summary>
        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])s_lightmaps.Clone(); }
            set { s_lightmaps = (LightmapData[])(value ?? new LightmapData[0]).Clone(); }
        }

        public static LightmapsMode lightmapsMode { get; set; }
    }
}

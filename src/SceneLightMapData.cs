using UnityEngine;

/// <summary>
/// 场景的光照贴图数据（ExpressionHelper.GetSceneLightMapData记下，SetLightMapDataValue设回）
/// </summary>
public class SceneLightMapData
{
    /// <summary>
    /// 场景的光照贴图
    /// </summary>
    public LightmapData[] lightmaps;

    /// <summary>
    /// 光照贴图的模式
    /// </summary>
    public LightmapsMode lightmapsMode;
}

/*
 * Holds a material, a list of texture configs, and border and outer gap sizes limited to 0–0.25
 * and 0–0.5 in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicTileController : MonoBehaviour
{
    public Material material;
    public List<TextureConfig> textureConfigs;

    [Header("通用设置")] //0.0-0.25, 0.5
    [Range(0f, 0.25f)] public float borderSize = 0f;
    [Range(0f, 0.5f)] public float outerGapWidth = 0f;

    public void AddTextureConfig(Texture2D texture)
    {
        if (textureConfigs == null) textureConfigs = new List<TextureConfig>();
        textureConfigs.Add(new TextureConfig { texture = texture, scale = new Vector2(1f, 1f) });
    }

    public void RemoveTextureConfig(int index)
    {
        textureConfigs.RemoveAt(index);
    }
}

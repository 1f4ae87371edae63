/*
 * Holds a texture array, a material, a grid layout of 8 by 4 cells by default, and a tiling scale.
 */
using UnityEngine;

public class DynamicGridTextureController : MonoBehaviour
{
    // 贴图资源
    public Texture2DArray textureArray;
    public Material material;

    // 网格配置
    public Vector2Int gridSize = new Vector2Int(8, 4);
    public float tilingScale = 1f;
    public GridCellConfig[] cellConfigs;

    // 更新单元格配置
    public void UpdateCellConfig(int x, int y, GridCellConfig newConfig)
    {
        if (cellConfigs == null) cellConfigs = new GridCellConfig[gridSize.x * gridSize.y];
        cellConfigs[y * gridSize.x + x] = newConfig;
    }
}

/*
 * Forwards wall texture JSON unchanged to the inherited UpdateTexture method.
 */
using UnityEngine;

public class WallTextureManager : BaseTextureManager
{
    // 更新纹理的方法
    public void UpdateWallTexture(string jsonData)
    {
        UpdateTexture(jsonData);
    }
}

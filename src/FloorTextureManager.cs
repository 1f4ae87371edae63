/*
 * Forwards floor texture JSON unchanged to the inherited UpdateTexture method.
 */
using UnityEngine;

public class FloorTextureManager : BaseTextureManager
{
    // 更新纹理的方法
    public void UpdateFloorTexture(string jsonData)
    {
        UpdateTexture(jsonData);
    }
}

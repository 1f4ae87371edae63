/*
 * Holds the floor material and the serializable update shape: base64 image data with x and y
 * tiling factors.
 */
using System;
using UnityEngine;

public class BaseTextureManager : MonoBehaviour
{
    public Material floorMaterial;

    // JS端发送的数据结构
    [System.Serializable]
    public class TextureUpdateData
    {
        public string base64Data;
        public float tiling_x;
        public float tiling_y;
    }

    // 更新纹理的方法
    public void UpdateTexture(string jsonData)
    {
        var data = JsonUtility.FromJson<TextureUpdateData>(jsonData);
        floorMaterial.mainTexture = Base64ToTexture.ConvertBase64ToTexture(data.base64Data);
        floorMaterial.mainTextureScale = new Vector2(data.tiling_x, data.tiling_y);
    }
}

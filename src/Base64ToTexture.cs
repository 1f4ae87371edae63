/*
 * Decodes a base64 string into image bytes and loads them into a new Texture2D, which LoadImage
 * resizes to the image's own size; malformed base64 throws FormatException.
 */
using System;
using UnityEngine;

public class Base64ToTexture
{
    /// <summary>
    /// 将Base64字符串转换为Texture2D纹理。
    /// </summary>
    /// <param name="base64String">Base64编码的字符串。</param>
    /// <returns>转换后的Texture2D纹理。</returns>
    public static Texture2D ConvertBase64ToTexture(string base64String)
    {
        // Base64解码
        byte[] imageData = Convert.FromBase64String(base64String);

        // 创建一个新的Texture2D
        Texture2D texture = new Texture2D(2, 2); // 尺寸会被自动调整

        // 加载PNG图像数据
        texture.LoadImage(imageData);

        return texture;
    }
}

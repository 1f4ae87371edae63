/*
 * Writes textures to disk as PNG, and copies a region of a texture into a new readable Texture2D
 * through a temporary render texture.
 */
using System.IO;
using UnityEngine;

public class SaveTexture
{
    public Texture2D clippedTexture;

    // 保存贴图为PNG文件
    public static void SaveTextureAsPNG(Texture2D texture, string filePath)
    {
        // A null texture is logged and skipped, and no file is written.
        if (texture == null)
        {
            Debug.LogError("Texture is not assigned.");
            return;
        }

        byte[] bytes = texture.EncodeToPNG();
        File.WriteAllBytes(filePath, bytes);

        Debug.Log("Texture saved at: " + filePath);
    }

    public static Texture2D ResizeTexture(Texture2D sourceTexture, int width, int height)
    {
        if (sourceTexture == null)
        {
            Debug.LogError("Source texture is not assigned.");
            return null;
        }

        Texture2D outputTexture = new Texture2D(width, height);
        outputTexture.name = sourceTexture.name + "_Resized";

        // Get the "Linear" setting value of the source texture
        bool linear = !sourceTexture.isDataSRGB;
        // The render texture has the source's own size, so ReadPixels below takes the width×height
        // region from pixel (0,0) without scaling, e.g. the 1024×1024 corner of a 2048 source.
        RenderTexture renderTexture = RenderTexture.GetTemporary(sourceTexture.width, sourceTexture.height, 0, RenderTextureFormat.ARGB32, linear ? RenderTextureReadWrite.Linear : RenderTextureReadWrite.sRGB);
        // The previously active render texture is saved and restored afterwards, so callers keep
        // their render target; the temporary one is then returned to the pool.
        RenderTexture tempRenderTexture = RenderTexture.active;

        Graphics.Blit(sourceTexture, renderTexture);
        RenderTexture.active = renderTexture;

        // ReadPixels reads from RenderTexture.active, which is why the blit target is made active
        // first.
        outputTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        outputTexture.Apply();

        RenderTexture.active = tempRenderTexture;
        RenderTexture.ReleaseTemporary(renderTexture);

        // Set the linear value of the output texture
        outputTexture.wrapMode = sourceTexture.wrapMode;
        outputTexture.filterMode = sourceTexture.filterMode;
        outputTexture.anisoLevel = sourceTexture.anisoLevel;

        return outputTexture;
    }
}

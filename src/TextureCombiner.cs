/*
 * Composes the textures listed in textureInfos into one transparent canvas on the CPU. Each entry
 * is scaled on the GPU by blitting into a render texture, turned about its center by nearest-pixel
 * lookup, resized to its scaled size again, and then copied pixel by pixel to its position,
 * wrapping at the canvas edges. Entries are drawn in array order, so later ones overwrite earlier
 * ones where they overlap.
 */
using UnityEngine;

public class TextureCombiner : MonoBehaviour
{
    [System.Serializable]
    public struct TextureInfo
    {
        public Texture2D texture;   // 贴图
        public Vector2 position;    // 位置信息（x和y坐标）
        public float rotation;      // 角度信息
        public Vector2 scale;       // 缩放比例（x和y缩放比例）
    }

    public TextureInfo[] textureInfos;   // 贴图信息数组

    public Texture2D CombineTextures(int width, int height)
    {
        Texture2D combinedTexture = new Texture2D(width, height);

        // 填充透明色
        Color[] fillColor = new Color[width * height];
        for (int i = 0; i < fillColor.Length; i++)
        {
            fillColor[i] = Color.clear;
        }
        combinedTexture.SetPixels(fillColor);

        // 处理每张贴图的位置信息和其他转换
        for (int i = 0; i < textureInfos.Length; i++)
        {
            TextureInfo textureInfo = textureInfos[i];

            // 计算缩放后的贴图大小
            Texture2D scaledTexture = ScaleTexture(textureInfo.texture, textureInfo.scale);

            // 计算旋转后的贴图大小
            Texture2D rotatedTexture = RotateTexture(scaledTexture, textureInfo.rotation);
            Destroy(scaledTexture);

            // 计算新的尺寸，使其与原始贴图大小一致
            int newWidth = Mathf.FloorToInt(textureInfo.texture.width * textureInfo.scale.x);
            // Both sizes equal the scaled size, e.g. 200×100 at scale 0.5 gives 100×50, so the
            // rotated image keeps the scaled dimensions.
            int newHeight = Mathf.FloorToInt(textureInfo.texture.height * textureInfo.scale.y);

            // 缩放旋转后的贴图以与原始贴图大小匹配
            Texture2D unsizedTexture = rotatedTexture;
            rotatedTexture = ResizeTexture(rotatedTexture, newWidth, newHeight);
            Destroy(unsizedTexture);

            // 计算绘制的起始位置
            Vector2 drawPosition = textureInfo.position;

            // Float modulo wraps pixels that pass the canvas edge: position x 1000 plus x 30 on a
            // 1024-wide canvas lands at 1030 % 1024 = 6.
            for (int y = 0; y < rotatedTexture.height; y++)
            {
                for (int x = 0; x < rotatedTexture.width; x++)
                {
                    // 获取绘制的目标像素位置
                    int targetX = Mathf.FloorToInt((drawPosition.x + x) % width);
                    int targetY = Mathf.FloorToInt((drawPosition.y + y) % height);

                    // 更新组合纹理的颜色值
                    combinedTexture.SetPixel(targetX, targetY, rotatedTexture.GetPixel(x, y));
                }
            }
            Destroy(rotatedTexture);
        }

        combinedTexture.Apply();
        return combinedTexture;
    }

    // 缩放贴图
    private Texture2D ScaleTexture(Texture2D texture, Vector2 scale)
    {
        // Sizes are floored, so 201 pixels at scale 0.5 become 100.
        int scaledWidth = Mathf.FloorToInt(texture.width * scale.x);
        int scaledHeight = Mathf.FloorToInt(texture.height * scale.y);

        Texture2D scaledTexture = new Texture2D(scaledWidth, scaledHeight);
        RenderTexture renderTexture = RenderTexture.GetTemporary(scaledWidth, scaledHeight, 0);

        // Blit draws the whole source into the render texture of the scaled size, so the GPU does
        // the scaling.
        Graphics.Blit(texture, renderTexture);

        RenderTexture previousRenderTexture = RenderTexture.active;
        // ReadPixels reads the active render texture, so it is switched in here and the previous
        // one is restored afterwards.
        RenderTexture.active = renderTexture;
        scaledTexture.ReadPixels(new Rect(0, 0, scaledWidth, scaledHeight), 0, 0);
        scaledTexture.Apply();
        RenderTexture.active = previousRenderTexture;

        RenderTexture.ReleaseTemporary(renderTexture);
        return scaledTexture;
    }

    // 旋转贴图
    private Texture2D RotateTexture(Texture2D texture, float angle)
    {
        int width = texture.width;
        int height = texture.height;

        Texture2D rotatedTexture = new Texture2D(width, height);
        Color[] originalPixels = texture.GetPixels();

        float radAngle = Mathf.Deg2Rad * angle;
        float sin = Mathf.Sin(radAngle);
        float cos = Mathf.Cos(radAngle);

        Vector2 center = new Vector2(width / 2f, height / 2f);

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Each output pixel turns its offset from the center by angle and copies the
                // source pixel found there, so the content turns by -angle: at 90 degrees in a 4×4
                // texture, output (3,2) with offset (1,0) reads source (2,3).
                Vector2 pixelPos = new Vector2(x, y) - center;
                Vector2 rotatedPos = new Vector2(
                    cos * pixelPos.x - sin * pixelPos.y,
                    sin * pixelPos.x + cos * pixelPos.y
                ) + center;

                int sourceX = Mathf.FloorToInt(rotatedPos.x);
                int sourceY = Mathf.FloorToInt(rotatedPos.y);

                // Lookups that fall outside the source leave transparent pixels, such as the
                // corners of a turned square.
                if (sourceX >= 0 && sourceX < width && sourceY >= 0 && sourceY < height)
                {
                    // GetPixels runs left to right from the bottom row up, hence the index
                    // y·width+x.
                    int sourceIndex = sourceY * width + sourceX;
                    rotatedTexture.SetPixel(x, y, originalPixels[sourceIndex]);
                }
                else
                {
                    // 超出范围的像素设置为透明
                    rotatedTexture.SetPixel(x, y, Color.clear);
                }
            }
        }

        rotatedTexture.Apply();
        return rotatedTexture;
    }


    // 调整纹理大小
    private Texture2D ResizeTexture(Texture2D texture, int width, int height)
    {
        // The render texture has the target size, so Blit rescales the whole source into it before
        // it is read back.
        RenderTexture renderTexture = RenderTexture.GetTemporary(width, height);
        Graphics.Blit(texture, renderTexture);

        RenderTexture previousRenderTexture = RenderTexture.active;
        RenderTexture.active = renderTexture;
        Texture2D resizedTexture = new Texture2D(width, height);
        resizedTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        resizedTexture.Apply();
        RenderTexture.active = previousRenderTexture;

        RenderTexture.ReleaseTemporary(renderTexture);
        return resizedTexture;
    }
}

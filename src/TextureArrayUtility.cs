/*
 * Packs textures into one RGBA32 Texture2DArray sized by the first texture; every texture must
 * share that size and be readable, an empty array throws, and Apply regenerates the mip chain.
 */
using UnityEngine;

public static class TextureArrayUtility
{
    public static Texture2DArray CreateTextureArray(Texture2D[] textures)
    {
        int width = textures[0].width;
        int height = textures[0].height;
        int depth = textures.Length;

        Texture2DArray textureArray = new Texture2DArray(width, height, depth, TextureFormat.RGBA32, true);

        for (int i = 0; i < depth; i++)
        {
            textureArray.SetPixels(textures[i].GetPixels(), i);
        }

        textureArray.Apply();
        return textureArray;
    }
}

/*
 * Puts one texture slice or one float pair at an index of an existing array, growing a copy of the
 * array when the index lies past its end; the other entries are kept.
 */
using System;
using UnityEngine;

namespace Utils
{
    public static class ArrayCombiner
    {
        public static Texture2DArray AppendToTexture2DArray(Texture2DArray textures, int index, Texture2D texture)
        {
            int depth = Math.Max(textures.depth, index + 1);
            var result = new Texture2DArray(textures.width, textures.height, depth, TextureFormat.RGBA32, true);
            for (int i = 0; i < textures.depth; i++)
            {
                result.SetPixels(textures.GetPixels(i), i);
            }
            result.SetPixels(texture.GetPixels(), index);
            result.Apply();
            return result;
        }

        public static float[] AppendToFloatArray(float[] values, int index, float a, float b)
        {
            var result = new float[Math.Max(values.Length, index * 2 + 2)];
            Array.Copy(values, result, values.Length);
            result[index * 2] = a;
            result[index * 2 + 1] = b;
            return result;
        }
    }
}

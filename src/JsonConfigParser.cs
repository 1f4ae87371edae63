/*
 * Defines the tile config shape read with JsonUtility: meshes, textures as base64 strings, and
 * instances that link a mesh and a texture with transform and seam uniforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonConfigParser
{

    public static TileConfig ParseJsonConfig(string jsonConfig)
    {
        // 使用 JsonUtility 类将 JSON 字符串转换为 TileConfig 类的实例
        return JsonUtility.FromJson<TileConfig>(jsonConfig);
    }

    [System.Serializable]
    public class InstanceData
    {
        /// <summary>
        /// meshidx and texture are 1-based positions into mesh and base64Textures, as the tile
        /// pipeline reads them.
        /// </summary>
        public int meshidx;
        public TileUniformData uniforms;
        public int texture;
        public TileSeg seg;
    }

    [System.Serializable]
    public class MeshData
    {
        public int revertSeam;
        public float[] vertices;
        public int[] indices;
    }

    [System.Serializable]
    public class TileConfig
    {
        public List<MeshData> mesh;
        public List<InstanceData> instances;
        public TileSizeData[] tileSize;
        public int[] size;
        public string[] base64Textures;
        public int[] tiles;
        public int isVertical;
        public float vSeam;
    }

    [System.Serializable]
    public class TileSeg
    {
        public float vRange;
        public int vSeam;
    }

    [System.Serializable]
    public class TileSizeData
    {
        public int[] size;
    }

    [System.Serializable]
    public class TileUniformData
    {
        /// <summary>
        /// The material and combine code use only element 0 of vTransform and vLocalTransform;
        /// vSeamOffset and vTextureSize need at least two elements for the append path.
        /// </summary>
        public float[] vTransform;
        public float[] vLocalTransform;
        public float[] vSeamOffset;
        public float[] vTextureSize;
    }
}

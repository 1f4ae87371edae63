/*
 * A MonoBehaviour that holds one material and declares nested serializable data classes. It has no
 * methods, so nothing in this file reads or fills these types. TileConfig groups a list of
 * MeshData and a list of InstanceData. Each InstanceData carries an int meshidx, a texture string
 * and a TileUniformData.
 */
using UnityEngine;
using System;
using System.Collections.Generic; // 添加这一行以使用 List

public class FixedCombineTileController : MonoBehaviour
{
    public Material material;

    [Serializable]
    public class TilePattern
    {
        public TileInstance[] instances;
        public Vector2 patternSize;
        
        [Serializable]
        public class TileInstance
        {
            public Vector3 position;
            public Vector2 scale;
            public int textureIndex;
        }
    }

    [Serializable]
    public class TileConfig
    {
        public List<MeshData> mesh;
        public List<InstanceData> instances;
    }

    [Serializable]
    public class MeshData
    {
        public int revertSeam;
        public List<float> vertices;
        public List<int> indices;
    }

    [Serializable]
    public class InstanceData
    {
        public int meshidx;
        public TileUniformData uniforms;
        public string texture;
    }

    [Serializable]
    public class TileUniformData
    {
        /// <summary>
        /// All four members are plain float arrays with no length checks here, so any code that
        /// indexes them must validate the sizes first.
        /// </summary>
        public float[] vTransform;
        public float[] vLocalTransform;
        public float[] vSeamOffset;
        public float[] vTextureSize;
    }



}

/*
 * A component that holds a JSON string next to the config shapes it would be read into, plus a
 * separate repeat-pattern type. No code here parses the string or uses either type, so they are
 * only declarations.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class TileInstancer : MonoBehaviour
{
    public string jsonConfig;

    [System.Serializable]
    public class TileConfig
    {
        public List<MeshData> mesh;
        public List<InstanceData> instances;
    }

    [System.Serializable]
    public class MeshData
    {
        public int revertSeam;
        public List<float> vertices;
        public List<int> indices;
    }

    [System.Serializable]
    public class InstanceData
    {
        public int meshidx;
        /// <summary>
        /// FixedCombineTileController uses a typed TileUniformData here, but these uniforms stay
        /// untyped. Newtonsoft.Json leaves nested values as JToken objects, so each entry must be
        /// converted by hand.
        /// </summary>
        public Dictionary<string, object> uniforms;
        public string texture;
    }

    [System.Serializable]
    public class TilePattern
    {
        public TileInstance[] instances;
        public Vector2 patternSize;

        [System.Serializable]
        public class TileInstance
        {
            public Vector3 position;
            public Vector2 scale;
            public int textureIndex;
        }
    }
}

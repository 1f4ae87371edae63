/*
 * A component that pairs a JSON string with a mesh, a material and a public TileConfig field;
 * nothing here links them or fills config.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class TileInstancingManager : MonoBehaviour
{
    public string jsonConfig;
    public Mesh tileMesh;
    public Material tileMaterial;

    /// <summary>
    /// Unity's serializer skips Dictionary fields, so the uniforms in each InstanceData are lost
    /// when config is saved with the scene or edited in the inspector.
    /// </summary>
    public TileConfig config;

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
        public Dictionary<string, object> uniforms;
        public string texture;
    }
}

/*
 * A component that stores a JSON string and declares the shapes it maps onto; nothing here parses
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class MeshGenerator : MonoBehaviour
{
    public string jsonConfig;

    [System.Serializable]
    public class ConfigData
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
        /// Because the values are typed as object, Newtonsoft.Json puts nested arrays and objects
        /// here as JArray or JObject, so each one must be cast or converted.
        /// </summary>
        public Dictionary<string, object> uniforms;
        public string texture;
    }
}

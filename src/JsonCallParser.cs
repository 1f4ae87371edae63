/*
 * Parses the host call envelope: the target object name, the method name, and args kept as a raw
 * string that handlers parse again.
 */
using UnityEngine;

public class JsonCallParser {
    // 解析 JSON 字符串的方法
    public static JsonCallConfig ParseJsonConfig(string jsonConfig)
    {
        // 使用 JsonUtility 类将 JSON 字符串转换为 JsonCallConfig 类的实例
        return JsonUtility.FromJson<JsonCallConfig>(jsonConfig);
    }

    // 定义用于存储解析后的 JSON 配置的类
    [System.Serializable]
    public class JsonCallConfig
    {
        public string unityObject;
        public string method;
        public string args;
    }
}

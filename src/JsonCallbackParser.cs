/*
 * Parses a JSON string with JsonUtility and keeps only its callbackName field; any other fields in
 * the message are ignored.
 */
using UnityEngine;

public class JsonCallbackParser {
    // 解析 JSON 字符串的方法
    public static CallbackConfig ParseJsonConfig(string jsonConfig)
    {
        // 使用 JsonUtility 类将 JSON 字符串转换为 CallbackConfig 类的实例
        return JsonUtility.FromJson<CallbackConfig>(jsonConfig);
    }

    // 定义用于存储解析后的 JSON 配置的类
    [System.Serializable]
    public class CallbackConfig
    {
        public string callbackName;
    }
}

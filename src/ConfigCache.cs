/*
 * Keeps one process-wide string-to-string dictionary, reached through Instance, where components
 * store tile config JSON, rotation speed and the dragger flag under fixed keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigCache
{
    private Dictionary<string, string> configs;

    // 获取单例实例
    public static ConfigCache Instance { get; } = new ConfigCache();


    private ConfigCache()
    {
        configs = new Dictionary<string, string>();
    }

    public void SetConfig(string key, string value)
    {
        if (configs.ContainsKey(key))
        {
            configs[key] = value;
        }
        else
        {
            configs.Add(key, value);
        }
    }

    public string GetConfig(string key)
    {
        // A missing key returns null, and tile config readers then fall back to the built-in test
        // config.
        if (configs.TryGetValue(key, out string value))
        {
            return value;
        }
        return null;
    }

    public void RemoveConfig(string key)
    {
        if (configs.ContainsKey(key))
        {
            configs.Remove(key);
        }
    }

    public void ClearConfigs()
    {
        configs.Clear();
    }
}

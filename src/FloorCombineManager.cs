/*
 * Routes floor calls from the host to the shared tile pipeline and keeps the floor config under
 * the FloorConfig key, with an inspector-assigned material and cutout shader.
 */
using UnityEngine;

public class FloorCombineManager : CombineTileByCPU, IMethodHandler
{

    public Material material;
    public Shader cutoutShader;

    public static FloorCombineManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// UpdateMaterial takes raw tile config JSON, while setFloorTexture and getFloorTexture take a
    /// nested call envelope whose args carry currentJson and rotation; unknown names are ignored.
    /// </summary>
    public void HandleMethod(string methodName, string jsonParameter)
    {
        switch (methodName)
        {
            case "UpdateMaterial":
                UpdateMaterial(jsonParameter);
                break;
            case "setFloorTexture":
                SetTexture(jsonParameter);
                break;
            case "getFloorTexture":
                GetCombinedTexture(jsonParameter);
                break;
            default:
                break;
        }
    }

    public override JsonConfigParser.TileConfig GetConfig()
    {
        return ConfigManager.getTestTileConfig(ConfigCache.Instance.GetConfig("FloorConfig"));
    }

    public override void SetTileConfig(string jsonContent)
    {
        ConfigCache.Instance.SetConfig("FloorConfig", jsonContent);
    }

    public override Material GetCurrentMaterial()
    {
        return material;
    }

    public override Shader GetCurrentShader()
    {
        return cutoutShader;
    }


    public void SetTexture(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        // currentJson is parsed into a TileConfig and written back with JsonUtility, so the cache
        // holds only the fields TileConfig declares; a null currentJson falls back to the test
        // config.
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        this.SetTileConfig(JsonUtility.ToJson(config));
        this.SetTextureRotate(arg.rotation);
    }

    public void GetCombinedTexture(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        base.GetCombinedTexture(JsonUtility.ToJson(config));
    }
}

/*
 * Routes wall calls from the host to the shared tile pipeline, caches the wall config under
 * WallConfig, and uses the renderer's own material and shader.
 */
using UnityEngine;

public class WallCombineManager : CombineTileByCPU, IMethodHandler
{
    public static WallCombineManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// UpdateMaterial takes raw tile config JSON; the set and get texture calls take a nested call
    /// envelope whose args carry currentJson and rotation. Unknown names do nothing.
    /// </summary>
    public void HandleMethod(string methodName, string jsonParameter)
    {
        switch (methodName)
        {
            case "UpdateMaterial":
                UpdateMaterial(jsonParameter);
                break;
            case "setWallTexture":
                SetTexture(jsonParameter);
                break;
            case "setWallSegTexture":
                SetSegTexture(jsonParameter);
                break;
           case "getWallTexture":
                GetCombinedTexture(jsonParameter);
                break;
            default:
                break;
        }
    }

    public override JsonConfigParser.TileConfig GetConfig()
    {
        return ConfigManager.getTestTileConfig(ConfigCache.Instance.GetConfig("WallConfig"));
    }

    public override void SetTileConfig(string jsonContent)
    {
        ConfigCache.Instance.SetConfig("WallConfig", jsonContent);
    }

    public override Material GetCurrentMaterial()
    {
        return GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// Returning the material's current shader makes UpdateMaterial reassign the shader the
    /// material already has instead of switching it.
    /// </summary>
    public override Shader GetCurrentShader()
    {
        return GetComponent<MeshRenderer>().material.shader;
    }

    public void SetTexture(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        this.SetTileConfig(JsonUtility.ToJson(config));
        this.SetTextureRotate(arg.rotation);
    }

    /// <summary>
    /// Runs the same steps as SetTexture: it caches the config after parsing it and writing it
    /// back, then applies the rotation.
    /// </summary>
    public void SetSegTexture(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        this.SetTileConfig(JsonUtility.ToJson(config));
        this.SetTextureRotate(arg.rotation);
    }

    /// <summary>
    /// Hides the base method for calls made through this class and unwraps the envelope before the
    /// base export runs, which still names its files FloorCombineManager.
    /// </summary>
    public void GetCombinedTexture(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        base.GetCombinedTexture(JsonUtility.ToJson(config));
    }
}

/*
 * Applies tile configs to this object's own renderer material and caches them under CurrentConfig;
 * it also switches itself, together with the ObjectDraggerDisabled flag, on or off.
 */
using UnityEngine;

public class TextureChanger : CombineTileByCPU
{
    public Shader cutoutShader;
    public override JsonConfigParser.TileConfig GetConfig()
    {
        return ConfigManager.getTestTileConfig(ConfigCache.Instance.GetConfig("CurrentConfig"));
    }

    public override void SetTileConfig(string jsonContent)
    {
        ConfigCache.Instance.SetConfig("CurrentConfig", jsonContent);
    }

    public override Material GetCurrentMaterial()
    {
        // Renderer.material gives this renderer its own material instance, so changes here do not
        // reach other objects that share the asset.
        return GetComponent<MeshRenderer>().material;
    }

    public override Shader GetCurrentShader()
    {
        return cutoutShader;
    }

    public void SetCurrentTexture(string jsonStr) {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var arg = JsonUtility.FromJson<AppendTextureParam>(json.args);
        var config = ConfigManager.getTestTileConfig(arg.currentJson);

        this.SetTileConfig(JsonUtility.ToJson(config));
        this.SetTextureRotate(arg.rotation);

        // A texture update always re-enables the component and sets the flag to 0.
        EnableTextureChanger();
    }

    public void EnableTextureChanger() {
        ConfigCache.Instance.SetConfig("ObjectDraggerDisabled", "0");
        this.enabled = true;
    }

    public void DisableTextureChanger() {
        ConfigCache.Instance.SetConfig("ObjectDraggerDisabled", "1");
        this.enabled = false;
    }
}

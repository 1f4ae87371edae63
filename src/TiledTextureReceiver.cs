/*
 * Reads width and height ratios from a JSON string and writes them to the target material as
 * _TextureWidthRatio and _TextureHeightRatio.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class TiledTextureReceiver : MonoBehaviour
{
    public Material targetMaterial;
    public void ReceiveTiledTextureInfo(string jsonString)
    {
        // 解析JSON字符串到JObject
        var json = JObject.Parse(jsonString);

        // A missing key gives a null token, and the float cast then throws before either property
        // is set.
        var tiledTextureInfo = new
        {
            texture_width_ratio = (float)json["texture_width_ratio"],
            texture_height_ratio = (float)json["texture_height_ratio"]
        };

        targetMaterial.SetFloat("_TextureWidthRatio", tiledTextureInfo.texture_width_ratio);
        targetMaterial.SetFloat("_TextureHeightRatio", tiledTextureInfo.texture_height_ratio);
    }
}

/*
 * Supplies test data: tile configs parsed from a given JSON string, or from
 * JsonConfig.testConfig() when that string is null, and six decoded textures paired with six fixed
 * sizes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigManager: MonoBehaviour
{
    public static JsonConfigParser.TileConfig getTestTileConfig(string configStr) {
        // Only null triggers the fallback; any other string, cached config JSON included, is
        // parsed as given.
        return JsonConfigParser.ParseJsonConfig(configStr ?? JsonConfig.testConfig());
    }

    public static TexturesConfig getTestTextures() {
        TexturesConfig result = new TexturesConfig();
        var textures = new List<Texture2D>();
        var texturesStr = JsonConfig.base64Textures();
        var textureSizes = new List<Vector2>();

        // Exactly the first six base64 entries are decoded; fewer than six makes the indexer
        // throw, and any extra entries are ignored.
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[0]));
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[1]));
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[2]));
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[3]));
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[4]));
        textures.Add(Base64ToTexture.ConvertBase64ToTexture(texturesStr[5]));

        // Sizes are paired with textures by list position, so textureSizes[i] belongs to
        // textures[i].
        textureSizes.Add(new Vector2(498, 2040));
        textureSizes.Add(new Vector2(246, 492));
        textureSizes.Add(new Vector2(1209, 2325));
        textureSizes.Add(new Vector2(509, 987));
        textureSizes.Add(new Vector2(246, 492));
        textureSizes.Add(new Vector2(105, 210));

        result.textures = textures;
        result.textureSizes = textureSizes;

        return result;
    }

    public class TexturesConfig {
        public List<Texture2D> textures;
        public List<Vector2> textureSizes;
    }
}

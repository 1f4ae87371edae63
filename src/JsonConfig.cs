/*
 * Built-in test data for ConfigManager: one tile config with a single square mesh and instance, and
 * six base64 PNG textures. The art is a blank 2×2 white placeholder image.
 */
public static class JsonConfig
{
    private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAYAAABytg0kAAAADklEQVR42mP4DwUMMAYAj4IP8SHNGCcAAAAASUVORK5CYII=";

    public static string testConfig()
    {
        return "{\"mesh\":[{\"revertSeam\":0,\"vertices\":[0,0,1,0,1,1,0,1],\"indices\":[0,1,2,0,2,3]}],"
            + "\"instances\":[{\"meshidx\":1,\"texture\":1,\"uniforms\":{\"vTransform\":[0],\"vLocalTransform\":[0],\"vSeamOffset\":[0,0],\"vTextureSize\":[2,2]}}],"
            + "\"base64Textures\":[\"" + BlankPng + "\"]}";
    }

    public static string[] base64Textures()
    {
        return new[] { BlankPng, BlankPng, BlankPng, BlankPng, BlankPng, BlankPng };
    }
}

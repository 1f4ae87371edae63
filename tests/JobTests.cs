/*
 * One test a job, made as Flutter makes the call: through GameManager.CallMethod or a message to
 * a named object.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// The colour the tests expect to read back from the built-in test textures.
    /// </summary>
    static readonly Color White = new Color(1, 1, 1, 1);

    [Fact]
    public void UpdateMaterial_through_CallMethod_sets_the_floor_material()
    {
        var floor = Host.Get<FloorCombineManager>("FloorCombineManager");
        // A fresh material, so values left by earlier tests in the shared scene do not count; the
        // stub's SetFloat keeps any name, so _TilingStendilSwitch can be read back even though
        // TileShader does not list it.
        floor.material = new Material(floor.cutoutShader);

        // Host.Config(1) gives texture 1, seam offsets 0.1×1 and 0.2×1, sizes 3 and 4, a global
        // transform of 0.5 and a local one of 0.25; these are the values the asserts below expect.
        Host.Call("FloorCombineManager", "UpdateMaterial", Host.Config(1, seg: new JsonConfigParser.TileSeg { vRange = 0.7f, vSeam = 1 }));

        var material = Host.Get<GameManager>("GameManager").GetManager<FloorCombineManager>("FloorCombineManager").material;
        Assert.Equal(1, ((Texture2DArray)material.GetTexture("vTileTextures")).depth);
        Assert.Equal(0.25f, material.GetFloat("_LocalTransform"));
        Assert.Equal(0.5f, material.GetFloat("_uGlobalRotate"));
        Assert.Equal(0.7f, material.GetFloat("_TilingStendil"));
        Assert.Equal(1f, material.GetFloat("_TilingStendilSwitch"));
        Assert.Equal(new[] { 0.1f, 0.2f }, material.GetFloatArray("_TilesOffsetUVs"));
        Assert.Equal(new[] { 3f, 4f }, material.GetFloatArray("_TilesSizes"));
    }

    [Fact]
    public void Set_texture_calls_store_the_config_and_turn_degrees_into_radians()
    {
        // The material is taken before the call; the args are two layers of JSON strings, a call
        // config whose own args hold the AppendTextureParam.
        var wall = Host.Get<MeshRenderer>("WallCombineManager").material;
        var currentJson = Host.Config(2);

        Host.Call("WallCombineManager", "setWallSegTexture", JsonUtility.ToJson(new JsonCallParser.JsonCallConfig
        {
            args = JsonUtility.ToJson(new AppendTextureParam { currentJson = currentJson, rotation = 90 })
        }));

        // 90 degrees × π/180 gives π/2, about 1.5708, compared to five decimals.
        Assert.Equal((float)System.Math.PI / 2, wall.GetFloat("_uGlobalRotate"), 5);
        // The config is kept in ConfigCache under WallConfig, and parsing it back gives the
        // texture index 2 that Host.Config(2) set.
        Assert.Equal(2, ConfigManager.getTestTileConfig(ConfigCache.Instance.GetConfig("WallConfig")).instances[0].texture);
    }

    [Fact]
    public void GetFloorTexture_writes_four_PNGs_cut_from_the_corner()
    {
        // The file names start with Time.time, which only NextFrame changes, so the frame is
        // advanced first and the same value is read for the prefix.
        EngineLoop.NextFrame();
        var prefix = $"ResTexture/{Time.time}_FloorCombineManager_";

        Host.Call("FloorCombineManager", "getFloorTexture", "{\"args\":\"{}\"}");

        Assert.All(new[] { 256, 1024, 2048, 4096 }, size => Assert.True(File.Exists($"{prefix}{size}.png")));
        var small = new Texture2D(2, 2);
        small.LoadImage(File.ReadAllBytes($"{prefix}256.png"));
        Assert.Equal(256, small.width);
        Assert.Equal(White, small.GetPixel(1, 1));
        // The 2×2 source covers texels 0 and 1 on each axis, so (2,2) lies outside it and stays
        // transparent.
        Assert.Equal(Color.clear, small.GetPixel(2, 2));

        // A mid-grey tile keeps its value, as the copy keeps the source's colour space.
        var grey = new Texture2D(2, 2);
        // SetPixels needs at least width×height colours, which is 4 here.
        grey.SetPixels(Enumerable.Repeat(new Color(0.5f, 0.5f, 0.5f, 1), 4).ToArray());
        var config = ConfigManager.getTestTileConfig(null);
        config.base64Textures = new[] { System.Convert.ToBase64String(grey.EncodeToPNG()) };
        Host.Call("FloorCombineManager", "getFloorTexture", JsonUtility.ToJson(new JsonCallParser.JsonCallConfig
        {
            args = JsonUtility.ToJson(new AppendTextureParam { currentJson = JsonUtility.ToJson(config) })
        }));
        small.LoadImage(File.ReadAllBytes($"{prefix}256.png"));
        // 0.5 is written as Round(127.5), which rounds to even and gives 128; after decoding that
        // reads 128/255, where a decode to linear would give about 0.22.
        Assert.Equal(128 / 255f, small.GetPixel(1, 1).r);
    }

    [Fact]
    public void CreateTextureByAllConfigs_falls_back_to_the_test_config()
    {
        var wall = Host.Get<WallCombineManager>("WallCombineManager");
        // Removes any wall config an earlier test stored, since all tests share one scene.
        ConfigCache.Instance.RemoveConfig("WallConfig");

        var combined = wall.CreateTextureByAllConfigs();

        Assert.Equal(4096, combined.width);
        Assert.Equal(White, combined.GetPixel(1, 1));
        Assert.Equal(Color.clear, combined.GetPixel(2, 1));
    }

    [Fact]
    public void TextureChanger_disables_and_a_texture_update_enables_it_again()
    {
        var changer = Host.Get<TextureChanger>("TextureChanger");

        // The method takes no parameters, so Deliver ignores the empty message.
        HostScene.Deliver("TextureChanger", "DisableTextureChanger", "");
        Assert.False(changer.enabled);
        Assert.Equal("1", ConfigCache.Instance.GetConfig("ObjectDraggerDisabled"));

        HostScene.Deliver("TextureChanger", "SetCurrentTexture", "{\"args\":\"{\\\"rotation\\\":180}\"}");
        Assert.True(changer.enabled);
        Assert.Equal("0", ConfigCache.Instance.GetConfig("ObjectDraggerDisabled"));
        // 180 degrees becomes π radians.
        Assert.Equal((float)System.Math.PI, changer.GetCurrentMaterial().GetFloat("_uGlobalRotate"), 5);
    }

    [Fact]
    public void LoadSceneFromJS_reports_the_scene_to_Flutter_on_the_next_frame()
    {
        // Get clears Host.Sent, so only this test's messages are counted.
        Host.Get<SceneManager>("SceneManager");

        HostScene.Deliver("SceneManager", "LoadSceneFromJS", "{\"args\":\"{\\\"sceneName\\\":\\\"Full3DScene\\\"}\"}");
        // Nothing is sent during the call itself; the message comes when NextFrame steps the
        // started routine past its first yield.
        Assert.Empty(Host.Sent);
        EngineLoop.NextFrame();
        Host.Call("SceneManager", "getCurrScene", "");

        // The data is a JSON string inside the JSON message, so its quotes are escaped twice.
        var expected = "{\"name\":\"SwitchActiveScene\",\"data\":\"{\\\"sceneName\\\":\\\"Full3DScene\\\"}\"}";
        Assert.Equal(new[] { expected, expected }, Host.Sent);
    }

    [Fact]
    public void SceneLoader_switches_scenes_and_tells_Flutter()
    {
        Host.Get<SceneLoader>("SceneLoader");

        // "0" is converted to an int, and index 0 loads TilesDemoScene.
        HostScene.Deliver("SceneLoader", "LoadScene", "0");
        Assert.Equal("TilesDemoScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        HostScene.Deliver("SceneLoader", "SwitchNative", "");
        Assert.Equal("Full3DScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        HostScene.Deliver("SceneLoader", "UnloadNative", "");
        Assert.Equal("TilesDemoScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        HostScene.Deliver("SceneLoader", "QuitNative", "");

        // The switch and the quit each send one message with empty data, and the two scene loads
        // send none.
        Assert.Equal(new[] { "{\"name\":\"switchToNative\",\"data\":\"\"}", "{\"name\":\"switchBackToFlutter\",\"data\":\"\"}" }, Host.Sent);
    }

    [Fact]
    public void MessageHandler_reads_the_payload_and_answers_with_the_same_id_and_name()
    {
        Host.Get<NativeMessager>("NativeMessager");
        // seq is a JSON string holding {"data": ...}, which getData reads as the payload.
        var message = MessageHandler.Deserialize("{\"id\":7,\"name\":\"load\",\"seq\":\"{\\\"data\\\":{\\\"sceneName\\\":\\\"A\\\"}}\"}");

        Assert.Equal("A", message.getData<SceneManager.SceneLoadData>().sceneName);
        message.send(new { ok = 1 });

        // The answer keeps id 7 and name load, with the reply serialized as its data string.
        Assert.Equal(new[] { "{\"id\":7,\"name\":\"load\",\"data\":\"{\\\"ok\\\":1}\"}" }, Host.Sent);
    }

    [Fact]
    public void Rotation_speed_and_disable_flags_reach_cache_and_components()
    {
        var camera = Host.Get<PanoramicCamera>("PanoramicCamera");
        var dragger = Host.Get<TextureOffsetDragger>("TextureOffsetDragger");

        // "3" is converted to the method's parameter type, and the cache holds it as the text "3".
        HostScene.Deliver("Rotate", "SetRotationSpeed", "3");
        HostScene.Deliver("PanoramicCamera", "setIsDisabled", "1");
        HostScene.Deliver("TextureOffsetDragger", "SetDragingDisabled", "1");
        Assert.Equal("3", ConfigCache.Instance.GetConfig("rotationSpeed"));
        Assert.False(camera.enabled);
        Assert.False(dragger.enabled);

        // "1" disables the camera and "2" enables it again.
        HostScene.Deliver("PanoramicCamera", "setIsDisabled", "2");
        Assert.True(camera.enabled);
    }

    [Fact]
    public void TiledTextureReceiver_sets_both_ratios_and_a_missing_one_sets_neither()
    {
        var material = Host.Get<TiledTextureReceiver>("TiledTextureReceiver").targetMaterial;

        HostScene.Deliver("TiledTextureReceiver", "ReceiveTiledTextureInfo", "{\"texture_width_ratio\":0.5,\"texture_height_ratio\":2}");
        Assert.Equal(0.5f, material.GetFloat("_TextureWidthRatio"));
        Assert.Equal(2f, material.GetFloat("_TextureHeightRatio"));

        // Without a width ratio the call throws, and the height stays 2 rather than 4, so neither
        // ratio was set.
        Assert.ThrowsAny<System.Exception>(() => HostScene.Deliver("TiledTextureReceiver", "ReceiveTiledTextureInfo", "{\"texture_height_ratio\":4}"));
        Assert.Equal(2f, material.GetFloat("_TextureHeightRatio"));
    }

    [Fact]
    public void UpdateFloorTexture_sets_the_decoded_image_and_its_tiling()
    {
        var material = Host.Get<FloorTextureManager>("FloorTextureManager").floorMaterial;

        // The doubled braces are literal braces in the interpolated string.
        HostScene.Deliver("FloorTextureManager", "UpdateFloorTexture", $"{{\"base64Data\":\"{JsonConfig.base64Textures()[0]}\",\"tiling_x\":2,\"tiling_y\":3}}");

        Assert.Equal(White, ((Texture2D)material.mainTexture).GetPixel(0, 0));
        Assert.Equal(new Vector2(2, 3), material.mainTextureScale);
    }

    [Fact]
    public void Dynamic_controllers_keep_texture_and_cell_configs()
    {
        var tiles = Host.Get<DynamicTileController>("DynamicTileController");
        var grid = Host.Get<DynamicGridTextureController>("DynamicGridTextureController");
        var texture = new Texture2D(2, 2);

        tiles.AddTextureConfig(new Texture2D(1, 1));
        tiles.AddTextureConfig(texture);
        HostScene.Deliver("DynamicTileController", "RemoveTextureConfig", "0");
        // Deliver splits "1 2 {...}" into the x, the y and the JSON cell config.
        HostScene.Deliver("DynamicGridTextureController", "UpdateCellConfig", "1 2 {\"textureIndex\":5}");

        // Of the two configs added, removing index 0 leaves only the second.
        Assert.Same(texture, tiles.textureConfigs.Single().texture);
        // Cells are stored row by row, so (1, 2) is at index 2 × gridSize.x + 1.
        Assert.Equal(5f, grid.cellConfigs[2 * grid.gridSize.x + 1].textureIndex);
    }

    [Fact]
    public void CombineTextures_places_and_wraps_at_the_canvas_edge()
    {
        var combiner = Host.Get<TextureCombiner>("TextureCombiner");
        combiner.textureInfos = new[]
        {
            new TextureCombiner.TextureInfo { texture = ConfigManager.getTestTextures().textures[0], position = new Vector2(3, 3), scale = new Vector2(1, 1) }
        };

        // The 2×2 texture placed at (3,3) on a 4×4 canvas covers x and y of 3 and 4, and 4 wraps
        // to 0.
        var combined = combiner.CombineTextures(4, 4);

        Assert.Equal(White, combined.GetPixel(3, 3));
        Assert.Equal(White, combined.GetPixel(0, 0));
        // (1,1) lies outside both the placed and the wrapped texels, so it stays transparent.
        Assert.Equal(Color.clear, combined.GetPixel(1, 1));
    }

    [Fact]
    public void Library_calls_give_test_data_quad_and_callback_name()
    {
        var textures = ConfigManager.getTestTextures();
        var quad = MeshUtils.CreateQuadMesh();

        Assert.Equal(6, textures.textures.Count);
        Assert.Equal(new Vector2(105, 210), textures.textureSizes[5]);
        // The quad's first vertex normal points along −z, as RecalculateNormals derives it from
        // the triangle winding.
        Assert.Equal(new Vector3(0, 0, -1), quad.normals[0]);
        // Fields other than callbackName are ignored.
        Assert.Equal("cb", JsonCallbackParser.ParseJsonConfig("{\"callbackName\":\"cb\",\"other\":1}").callbackName);
        Assert.Throws<System.FormatException>(() => Base64ToTexture.ConvertBase64ToTexture("not base64!"));
    }
}

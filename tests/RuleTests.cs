/*
 * The rules the jobs rest on: dropped calls, 1-based indexes, growing arrays, the stencil switch
 * and the mesh mask.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void Calls_to_unknown_or_inactive_objects_are_dropped()
    {
        var scene = Host.Get<SceneManager>("SceneManager").gameObject;

        Host.Call("Nobody", "getCurrScene", "");
        // Deactivating the target shows that a known name alone is not enough for a call to be
        // delivered.
        scene.SetActive(false);
        Host.Call("SceneManager", "getCurrScene", "");
        // Reactivated before asserting, so the object is active again even if the assertion fails.
        scene.SetActive(true);

        Assert.Empty(Host.Sent);
    }

    [Fact]
    public void Later_instances_grow_the_texture_and_float_arrays_at_their_1_based_index()
    {
        var floor = Host.Get<FloorCombineManager>("FloorCombineManager");
        // A fresh material from the cutout shader, so arrays left by earlier tests cannot affect
        // the counts.
        floor.material = new Material(floor.cutoutShader);

        Host.Call("FloorCombineManager", "UpdateMaterial", Host.Config(1));
        Host.Call("FloorCombineManager", "UpdateMaterial", Host.Config(3));

        Assert.Equal(3, ((Texture2DArray)floor.material.GetTexture("vTileTextures")).depth);
        // Each instance takes two floats at positions 2(i-1) and 2(i-1)+1: index 1 fills 0–1 and
        // index 3 fills 4–5, while index 2 was never sent and stays zero.
        Assert.Equal(new[] { 0.1f, 0.2f, 0, 0, 0.3f, 0.6f }, floor.material.GetFloatArray("_TilesOffsetUVs"));
        // With 1-based indexes, 0 maps to slot -1.
        Assert.Throws<System.IndexOutOfRangeException>(() => floor.UpdateMaterial(Host.Config(0)));
    }

    [Fact]
    public void A_null_seg_switches_the_stencil_off_and_keeps_its_range()
    {
        var floor = Host.Get<FloorCombineManager>("FloorCombineManager");
        floor.UpdateMaterial(Host.Config(1, seg: new JsonConfigParser.TileSeg { vRange = 0.7f, vSeam = 1 }));

        floor.UpdateMaterial(Host.Config(1));

        // With no seg, the switch goes to -0.1, but the range keeps the 0.7 from the first call.
        Assert.Equal(-0.1f, floor.material.GetFloat("_TilingStendilSwitch"));
        Assert.Equal(0.7f, floor.material.GetFloat("_TilingStendil"));
    }

    [Fact]
    public void Only_pixels_inside_the_mesh_are_painted()
    {
        var config = ConfigManager.getTestTileConfig(null);
        // Triangle (0,0),(1,0),(1,1): pixel (1,0) is on it and (0,1) lies above the diagonal.
        config.mesh[0].vertices = new[] { 0f, 0f, 1f, 0f, 1f, 1f };
        var changer = Host.Get<TextureChanger>("TextureChanger");
        changer.SetTileConfig(JsonUtility.ToJson(config));

        var combined = changer.CreateTextureByAllConfigs();

        Assert.Equal(new Color(1, 1, 1, 1), combined.GetPixel(1, 0));
        Assert.Equal(Color.clear, combined.GetPixel(0, 1));
    }
}

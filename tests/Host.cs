/*
 * One scene for all tests, built as the example builds it; the tests share it, so they run one at
 * a time. Sent collects what reaches the Flutter side.
 */
using System.Collections.Generic;
using Flutter;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static readonly List<string> Sent = new List<string>();

    static Host()
    {
        HostScene.Build();
        FlutterApp.MessageReceived += Sent.Add;
    }

    public static T Get<T>(string objectName) where T : Component
    {
        Sent.Clear();
        return GameObject.Find(objectName).GetComponent<T>();
    }

    // Envelope as Flutter sends it to GameManager.CallMethod; args is a string of JSON.
    public static void Call(string unityObject, string method, string args) =>
        GameObject.Find("GameManager").GetComponent<GameManager>().CallMethod(JsonUtility.ToJson(new JsonCallParser.JsonCallConfig { unityObject = unityObject, method = method, args = args }));

    // The built-in test config with one instance's uniforms, texture, mesh and seg replaced.
    public static string Config(int texture, float[] vertices = null, JsonConfigParser.TileSeg seg = null)
    {
        var config = ConfigManager.getTestTileConfig(null);
        var instance = config.instances[0];
        instance.texture = texture;
        instance.seg = seg;
        instance.uniforms.vTransform = new[] { 0.5f };
        instance.uniforms.vLocalTransform = new[] { 0.25f };
        instance.uniforms.vSeamOffset = new[] { 0.1f * texture, 0.2f * texture };
        instance.uniforms.vTextureSize = new[] { 3f, 4f };
        config.base64Textures = JsonConfig.base64Textures();
        if (vertices != null) config.mesh[0].vertices = vertices;
        return JsonUtility.ToJson(config);
    }
}

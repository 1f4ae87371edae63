/*
 * The host's part, as the Unity engine and the Flutter app do it: HostScene builds the scene's
 * objects with what the inspector gives them, and Main delivers Flutter's messages from standard
 * input ("<object> <method> <message>"), advancing one frame after each line and printing what
 * goes to Flutter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Flutter;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Stands in for the scene file and the engine's message delivery: Build makes the objects, and
/// Deliver calls a public method on one of them by name.
/// </summary>
public static class HostScene
{
    // The properties the tile shader declares, as the code checks for them.
    static Shader TileShader() => new Shader("TileCutout", "vTileTextures", "_LocalTransform", "_uGlobalRotate",
        "_TilingStendil", "_TilesOffsetUVs", "_TilesSizes");

    /// <summary>
    /// AddComponent runs each component's Awake at once, so a field assigned after that call, as on
    /// the lines below, is not yet set while Awake runs; objects made earlier can already be found
    /// by name from a later Awake.
    /// </summary>
    public static void Build()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("NativeMessager").AddComponent<NativeMessager>();

        var floor = new GameObject("FloorCombineManager").AddComponent<FloorCombineManager>();
        floor.cutoutShader = TileShader();
        floor.material = new Material(floor.cutoutShader);

        var wall = new GameObject("WallCombineManager");
        // The renderer goes on first, so it is already on the object when WallCombineManager's
        // Awake runs inside AddComponent.
        wall.AddComponent<MeshRenderer>().material = new Material(TileShader());
        wall.AddComponent<WallCombineManager>();

        var changer = new GameObject("TextureChanger");
        changer.AddComponent<MeshRenderer>().material = new Material(TileShader());
        changer.AddComponent<TextureChanger>().cutoutShader = TileShader();

        new GameObject("SceneManager").AddComponent<SceneManager>();
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
        new GameObject("Rotate").AddComponent<Rotate>();
        new GameObject("PanoramicCamera").AddComponent<PanoramicCamera>();
        new GameObject("TextureOffsetDragger").AddComponent<TextureOffsetDragger>();
        new GameObject("TiledTextureReceiver").AddComponent<TiledTextureReceiver>().targetMaterial =
            new Material(new Shader("Tiled", "_TextureWidthRatio", "_TextureHeightRatio"));
        new GameObject("FloorTextureManager").AddComponent<FloorTextureManager>().floorMaterial = new Material(new Shader("Standard", "_MainTex"));
        new GameObject("WallTextureManager").AddComponent<WallTextureManager>().floorMaterial = new Material(new Shader("Standard", "_MainTex"));

        var tiles = new GameObject("DynamicTileController").AddComponent<DynamicTileController>();
        tiles.material = new Material(TileShader());
        tiles.textureConfigs = new List<TextureConfig>();
        new GameObject("DynamicGridTextureController").AddComponent<DynamicGridTextureController>().material = new Material(TileShader());

        // The first of the built-in test textures, placed at scale 1.
        var testTexture = ConfigManager.getTestTextures().textures[0];
        new GameObject("TextureCombiner").AddComponent<TextureCombiner>().textureInfos = new[]
        {
            new TextureCombiner.TextureInfo { texture = testTexture, scale = new Vector2(1, 1) }
        };

        // The floor texture job writes its PNGs under this folder, where the tests read them back.
        Directory.CreateDirectory("ResTexture");
        // Here this only sets the active scene name and raises sceneLoaded; no object is made or
        // removed.
        UnityEngine.SceneManagement.SceneManager.LoadScene("TilesDemoScene");
    }

    // Delivers one message as the engine delivers Flutter's postMessage; the text is split into as
    // many arguments as the method takes, and each is converted to its parameter's type.
    public static object Deliver(string objectName, string methodName, string message)
    {
        var target = GameObject.Find(objectName);
        if (!target) throw new ArgumentException($"Unknown object {objectName}");
        // Only active objects are found, and the call goes to the first component whose type has a
        // public method of that name.
        var component = target.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(methodName) != null);
        if (component == null) throw new ArgumentException($"Unknown method {objectName}.{methodName}");

        var method = component.GetType().GetMethod(methodName);
        var parameters = method.GetParameters();
        // Split keeps the rest of the text in the last piece, so with three parameters "1 2
        // {\"a\":5}" gives "1", "2" and the whole JSON; a message with fewer pieces than
        // parameters fails at texts[i].
        var texts = parameters.Length == 0 ? new string[0] : message.Split(' ', parameters.Length);
        var args = parameters.Select((p, i) => Convert(texts[i], p.ParameterType)).ToArray();
        try
        {
            return method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the method's own exception, so the caller sees its message rather than the
            // reflection wrapper.
            throw e.InnerException;
        }
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        // Invariant culture reads "0.5" the same way on any machine locale.
        if (type == typeof(int) || type == typeof(float)) return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        if (type == typeof(Texture2D)) return Base64ToTexture.ConvertBase64ToTexture(text);
        // Any other type, such as a parameter class, is read as JSON.
        return JsonConvert.DeserializeObject(text, type);
    }
}

public static class Program
{
    public static void Main()
    {
        // Subscribed before Build, so anything sent while the scene is built is printed too.
        FlutterApp.MessageReceived += message => Console.WriteLine("to Flutter: " + message);
        HostScene.Build();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            var parts = line.Split(' ', 3);
            try
            {
                // A missing method or message becomes an empty string; an empty method name then
                // fails as an unknown method.
                var result = HostScene.Deliver(parts[0], parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "");
                if (result is Texture texture) Console.WriteLine($"returned {texture.GetType().Name} {texture.width}x{texture.height}");
                else if (result != null) Console.WriteLine("returned " + result);
            }
            catch (Exception e)
            {
                // The error is printed and the loop goes on with the next line.
                Console.WriteLine("Error: " + e.Message);
            }
            // Runs even after an error, so routines started by a message advance one step per
            // input line.
            EngineLoop.NextFrame();
        }
    }
}

/*
 * Stand-in for the Unity engine (a host, not rebuilt): the frame loop, time, the log, the graphics
 * device, JSON and the attributes the scripts carry. EngineLoop.NextFrame is the host's part: it
 * takes Time.time and steps each running coroutine once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly List<IEnumerator> running = new List<IEnumerator>();

        internal static void Start(IEnumerator routine)
        {
            if (routine.MoveNext()) running.Add(routine);
        }

        public static void NextFrame()
        {
            Time.time = (float)clock.Elapsed.TotalSeconds;
            foreach (var routine in running.ToArray())
            {
                if (!routine.MoveNext()) running.Remove(routine);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Nothing is drawn on a GPU here, so the device is the engine's null device.
    public static class SystemInfo
    {
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
    }

    // Public fields only, as the engine's serializer reads them.
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new PublicFields() };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        class PublicFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null, OpenGLES3 }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Scenes are not written here: loading a name makes it the active scene and raises sceneLoaded.
    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, mode);
        }
    }
}

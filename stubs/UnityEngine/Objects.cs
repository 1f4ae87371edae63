/*
 * Stand-in for the Unity engine (a host, not rebuilt): scene objects and their components. Every
 * GameObject is kept in one list, as the open scene holds it; AddComponent calls the component's
 * Awake, and StartCoroutine runs a routine to its first yield and hands the rest to EngineLoop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // A destroyed object tests false, and a destroyed texture gives up its pixels.
        public static void Destroy(Object obj)
        {
            if (obj is null) return;
            obj.destroyed = true;
            if (obj is Texture texture) texture.pixels = null;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        // Only active objects are found, the first one of that name.
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineLoop.Start(routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }

    public class MeshFilter : Component { }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }
}

/*
 * Lazily finds and caches one scene component of type T as Instance; while none is found, each
 * access searches again, logs an error and returns null.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    Debug.LogError("No instance of " + typeof(T) + " found in the scene");
                }
            }
            return _instance;
        }
    }

    private static T _instance;
}

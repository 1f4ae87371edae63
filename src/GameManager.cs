/*
 * Sends JSON calls from the host to named scene objects, and looks up manager components by object
 * name.
 */
using System;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    [Serializable]
    public class ManagerConfig
    {
        public GameObject prefab;
        public string managerName;
    }

    private static GameManager _instance;

    public static GameManager Instance => _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Only the first IMethodHandler component on the found object receives the call; a name that
    /// matches no active object drops the call without notice.
    /// </summary>
    public void CallMethod(string jsonStr)
    {
        var json = JsonCallParser.ParseJsonConfig(jsonStr);
        var managerObj = GameObject.Find(json.unityObject);

        if (managerObj)
        {
            var monoBehaviours = managerObj.GetComponents<MonoBehaviour>();
            foreach (var monoBehaviour in monoBehaviours)
            {
                if (monoBehaviour is IMethodHandler methodHandler)
                {
                    methodHandler.HandleMethod(json.method, json.args.Length > 0 ? json.args : "");
                    break;
                }
            }
        }
    }

    public T GetManager<T>(string managerName) where T : Component
    {
        // GameObject.Find sees only active objects, so an inactive manager also returns null.
        var managerObj = GameObject.Find(managerName);
        if (managerObj != null)
        {
            return managerObj.GetComponent<T>();
        }
        return null;
    }
}

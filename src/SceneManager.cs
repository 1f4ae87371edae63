/*
 * Loads scenes by name when the host asks, and reports the active scene name back through
 * NativeMessager's CallFlutter with SwitchActiveScene, both after a load and on request.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class shares its name with Unity's SceneManager, so Unity's API is always written here with
/// its full namespace.
/// </summary>
public class SceneManager : MonoBehaviour, IMethodHandler
{
    public void LoadSceneFromJS(string sceneStr)
    {
        var json = JsonCallParser.ParseJsonConfig(sceneStr);
        var arg = JsonUtility.FromJson<SceneLoadData>(json.args);

        // A null or empty sceneName does nothing and subscribes nothing.
        if (!String.IsNullOrEmpty(arg.sceneName))
        {
            // The handler is added before loading so it catches this load, and it removes itself
            // after its first callback, so each request reports once.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
            StartCoroutine(LoadTargetScene(arg.sceneName));
        }
    }

    IEnumerator LoadTargetScene(string sceneName)
    {
        // The load starts one frame later, after the calling method has returned.
        yield return null;
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    void OnSceneLoaded(Scene targetScene, LoadSceneMode mode)
    {
        NativeMessager.Instance.CallFlutter(ProtoMessager.SwitchActiveScene, new { sceneName = targetScene.name });
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void HandleMethod(string methodName, string jsonParameter)
    {
        switch (methodName)
        {
            case "getCurrScene":
                NativeMessager.Instance.CallFlutter(ProtoMessager.SwitchActiveScene, new { sceneName = GetCurrentSceneName() });
                break;
            default:
                break;
        }
    }

    public string GetCurrentSceneName()
    {
        // 获取当前活动的场景
        Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        // 返回场景的名字
        return currentScene.name;
    }

    [Serializable]
    public class SceneLoadData
    {
        public string sceneName;
        public string callbackName;
    }
}

/*
 * Switches between the two demo scenes by index and tells the host app through NativeMessager when
 * the view switches or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

    // 根据索引加载场景
    public void LoadScene(int idx)
    {
        // Index 0 loads TilesDemoScene; any other value, negatives included, loads Full3DScene.
        if (idx == 0)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("TilesDemoScene");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Full3DScene");
        }
    }

    public void MessengerFlutter()
    {
        Debug.Log("收到消息");
    }
    public void SwitchNative()
    {
        LoadScene(1);
        // LoadScene(1) picks Full3DScene before the host is told switchToNative.
        NativeMessager.Instance.SendMessageToFlutter("switchToNative", "");
    }

    public void UnloadNative()
    {
        Debug.Log("收到消息 - Unload NativeView");
        UnityEngine.SceneManagement.SceneManager.LoadScene("TilesDemoScene");
    }

    public void QuitNative()
    {
        Debug.Log("收到消息 - Quit NativeView");
        NativeMessager.Instance.SendMessageToFlutter("switchBackToFlutter", "");
    }
}

/*
 * Stores a rotation speed message string in the shared config cache under rotationSpeed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Rotate : MonoBehaviour, IEventSystemHandler
{
    // 定义旋转速度
    public void SetRotationSpeed(string message)
    {
        ConfigCache.Instance.SetConfig("rotationSpeed", message);
    }
}

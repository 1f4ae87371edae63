/*
 * Holds inspector settings for camera rotation, zoom field-of-view limits and damping;
 * setIsDisabled turns the component off for 1 and on for any other value.
 */
using UnityEngine;

public class PanoramicCamera : MonoBehaviour
{
    [Header("旋转设置")]
    public float rotateSpeed = 0.2f;
    public bool autoRotate = false;
    public float autoRotateSpeed = 0.05f;

    [Header("缩放设置")]
    public float zoomSpeed = 4.0f;
    public float minFOV = 50.0f;
    public float maxFOV;

    [Header("阻尼")]
    public float dampingFactor = 10.0f;
    public float rotationSmoothTime = 0.1f;

    public void setIsDisabled(int value)
    {
        this.enabled = value != 1;
    }
}

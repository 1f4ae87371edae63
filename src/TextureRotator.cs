/*
 * A component that stores only a rotation step, 45 by default.
 */
using UnityEngine;

public class TextureRotator : MonoBehaviour
{
    public float rotationStep = 45f;
}

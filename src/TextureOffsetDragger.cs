/*
 * Disables this component when given 1 and enables it for any other value.
 */
using UnityEngine;

public class TextureOffsetDragger : MonoBehaviour
{
    public void SetDragingDisabled(int value)
    {
        this.enabled = value != 1;
    }
}

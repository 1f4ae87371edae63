/*
 * Serializable placement for one texture: position, scale and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureConfig
{
    public Texture2D texture;
    public Vector2 position;
    public Vector2 scale;
    public float rotation;
}

/*
 * A serializable value struct holding placement, rotation, texture selection and blend for one
 * grid cell; textureIndex is a float, not an int.
 */
using System;
using UnityEngine;

[Serializable]
public struct GridCellConfig
{
    public Vector2 position;
    public Vector2 scale;
    public float rotation;
    public float textureIndex;
    public Vector2 offset;
    public float blend;
}

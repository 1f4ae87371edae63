/*
 * A component that stores tile textures, row and column counts and a target material.
 */
using UnityEngine;

public class TileTextureGenerator : MonoBehaviour
{
    public Texture2D[] tileTextures;
    public int tileRows;
    public int tileCols;
    public Material targetMaterial;
}

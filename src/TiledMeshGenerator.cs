/*
 * Stores a source mesh and two tile counts; Unity adds the required MeshFilter and MeshRenderer.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class TiledMeshGenerator : MonoBehaviour
{
    public Mesh originalMesh;
    public int tileX;
    public int tileY;
}

/*
 * A plain, non-serializable holder that pairs raw mesh arrays with placement values and a source
 * texture.
 */
using UnityEngine;

public class MeshTextureInfo
{
    public float[] vertices;
    public int[] indices;
    public bool revertSeam;
    public Vector2 position;
    public Vector2 localTransform;
    public float rotation;
    public Vector2 scale;
    public Texture2D sourceTexture;
    public Vector2 tileSize;
}

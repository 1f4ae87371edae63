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

    /// <summary>
    /// The seam offset gives the position on the canvas and the texture size the tile size, so the
    /// scale stretches the source's pixels over that tile; seg is carried by the config but not
    /// used for painting.
    /// </summary>
    public MeshTextureInfo(Texture2D texture, float[] vertices, float[] vSeamOffset, float[] vTextureSize, float localTransform, float transform, JsonConfigParser.TileSeg seg)
    {
        sourceTexture = texture;
        this.vertices = vertices;
        position = new Vector2(vSeamOffset[0], vSeamOffset[1]);
        tileSize = new Vector2(vTextureSize[0], vTextureSize[1]);
        scale = new Vector2(tileSize.x / texture.width, tileSize.y / texture.height);
        this.localTransform = new Vector2(localTransform, localTransform);
        rotation = transform;
    }

    public int textureWidth => sourceTexture.width;

    public int textureHeight => sourceTexture.height;

    /// <summary>
    /// True when uv lies inside the polygon of the x,y vertex pairs (even-odd rule).
    /// </summary>
    public bool IsInMesh(Vector2 uv)
    {
        bool inside = false;
        int count = vertices.Length / 2;
        for (int i = 0, j = count - 1; i < count; j = i++)
        {
            float xi = vertices[i * 2], yi = vertices[i * 2 + 1];
            float xj = vertices[j * 2], yj = vertices[j * 2 + 1];
            if ((yi > uv.y) != (yj > uv.y) && uv.x < (xj - xi) * (uv.y - yi) / (yj - yi) + xi)
            {
                inside = !inside;
            }
        }
        return inside;
    }
}

/*
 * The args of a set or get texture call: the tile config JSON and the rotation in degrees.
 */
[System.Serializable]
public class AppendTextureParam
{
    public string currentJson;
    public float rotation;
}

/*
 * A serializable tile grid given as Base64 strings plus row and column counts.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TiledTextureInfo
{
    public List<string> tileBase64Strings;
    public int tileRows;
    public int tileCols;
}

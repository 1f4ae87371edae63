/*
 * Turns a tile JSON config into rendering state for a subclass's material, or into combined
 * texture images painted on the CPU. Subclasses choose the config key, the material and the
 * shader. SetTileConfig puts the config JSON into ConfigCache and GetConfig reads it back parsed,
 * so UpdateMaterial and GetCombinedTexture store first and then read. Each config instance names a
 * 1-based mesh and texture, and its base64 image is decoded. The instance's uniforms then either
 * feed material properties or become a MeshTextureInfo that CombineTexturesWithMesh paints onto
 * one transparent canvas.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CombineTileByCPU : MonoBehaviour
{
    /// <summary>
    /// Subclass hooks: which material to write, which shader to force on it, and under which cache
    /// key the tile config JSON lives.
    /// </summary>
    public abstract Material GetCurrentMaterial();
    public abstract Shader GetCurrentShader();
    public abstract JsonConfigParser.TileConfig GetConfig();
    public abstract void SetTileConfig(string jsonContent);

    /// <summary>
    /// Builds a 4096×4096 combine from the config already cached, without storing a new one; with
    /// nothing cached, GetConfig yields the built-in test config.
    /// </summary>
    public Texture2D CreateTextureByAllConfigs()
    {
        var tileConfig = GetConfig();
        var meshInfos = new List<MeshTextureInfo>();

        foreach (var instance in tileConfig.instances)
        {
            // Config indexes are 1-based: texture 2 reads base64Textures[1] and meshidx 1 reads
            // mesh[0]; a value of 0 gives index -1 and throws.
            int texIndex = instance.texture - 1;
            int meshIndex = instance.meshidx - 1;
            var mesh = tileConfig.mesh[meshIndex].vertices;
            var uniform = instance.uniforms;
            var seg = instance.seg;
            var texture = Base64ToTexture.ConvertBase64ToTexture(tileConfig.base64Textures[texIndex]);

            // Only element 0 of vLocalTransform and vTransform is kept, while the seam offset and
            // texture size arrays are passed whole.
            meshInfos.Add(new MeshTextureInfo(texture, mesh, uniform.vSeamOffset, uniform.vTextureSize, uniform.vLocalTransform[0], uniform.vTransform[0], seg));
        }

        var combinedTexture = CombineTexturesWithMesh(meshInfos, 4096, 4096);
        meshInfos.ForEach(meshInfo => Destroy(meshInfo.sourceTexture));

        return combinedTexture;
    }

    public void UpdateMaterial(string jsonContent)
    {
        // The incoming JSON becomes the cached config first and GetConfig parses it back, so the
        // loop below works on this call's data.
        SetTileConfig(jsonContent);
        var tileConfig = GetConfig();

        var material = GetCurrentMaterial();
        // The shader is set before any property check, because HasProperty answers for whichever
        // shader the material holds at that moment.
        material.shader = GetCurrentShader();

        foreach (var instance in tileConfig.instances)
        {
            int texIndex = instance.texture - 1;
            int meshIndex = instance.meshidx - 1;
            var mesh = tileConfig.mesh[meshIndex].vertices;
            var uniform = instance.uniforms;
            var seg = instance.seg; //Update Stencil

            var texture2D = Base64ToTexture.ConvertBase64ToTexture(tileConfig.base64Textures[texIndex]);
            // The texture array property is named _vTileTextures on OpenGL ES 3 and vTileTextures
            // on every other graphics API.
            var id = SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3 ? "_vTileTextures" : "vTileTextures";

            if (material.HasProperty(id))
            {
                var textures = material.GetTexture(id) as Texture2DArray;
                // When no array is set yet, the decoded image becomes a new array; otherwise it
                // goes with texIndex to AppendToTexture2DArray, and the result replaces the
                // property.
                var newTextures = textures ? Utils.ArrayCombiner.AppendToTexture2DArray(textures, texIndex, texture2D) : TextureArrayUtility.CreateTextureArray(new[] { texture2D });
                material.SetTexture(id, newTextures);
                if (textures) Destroy(textures);
            }
            Destroy(texture2D);

            // These scalar properties are overwritten on every pass, so with several instances the
            // material keeps the last instance's transforms; _uGlobalRotate is written only when
            // _LocalTransform exists.
            if (material.HasProperty("_LocalTransform"))
            {
                material.SetFloat("_LocalTransform", uniform.vLocalTransform[0]);
                material.SetFloat("_uGlobalRotate", uniform.vTransform[0]);
            }
            if (material.HasProperty("_TilingStendil"))
            {
                // A null seg sets the stencil switch to -0.1 and leaves the range as it was;
                // otherwise both range and seam come from the instance.
                if (seg != null)
                {
                    material.SetFloat("_TilingStendil", seg.vRange);
                    material.SetFloat("_TilingStendilSwitch", seg.vSeam);
                } else {
                    material.SetFloat("_TilingStendilSwitch", -0.1f);
                }
            }
            if (material.HasProperty("_TilesOffsetUVs"))
            {
                var offsets = material.GetFloatArray("_TilesOffsetUVs");
                // With no stored array yet (null or empty), the instance's whole vSeamOffset
                // becomes the array; after that only its first two values go with texIndex to the
                // append helper, and _TilesSizes follows the same rule.
                var newOffsets = offsets == null || offsets.Length == 0 ? uniform.vSeamOffset : Utils.ArrayCombiner.AppendToFloatArray(offsets, texIndex, uniform.vSeamOffset[0], uniform.vSeamOffset[1]);
                material.SetFloatArray("_TilesOffsetUVs", newOffsets);
            }
            if (material.HasProperty("_TilesSizes"))
            {
                var textureSizes = material.GetFloatArray("_TilesSizes");
                var newSizes = textureSizes == null || textureSizes.Length == 0 ? uniform.vTextureSize : Utils.ArrayCombiner.AppendToFloatArray(textureSizes, texIndex, uniform.vTextureSize[0], uniform.vTextureSize[1]);
                material.SetFloatArray("_TilesSizes", newSizes);
            }
        }

    }

    /// <summary>
    /// Stores the given config, then writes four PNG exports, each a combine at one size passed
    /// through SaveTexture.ResizeTexture at a smaller or equal size.
    /// </summary>
    public void GetCombinedTexture(string jsonContent)
    {
        SetTileConfig(jsonContent);
        var tileConfig = GetConfig();

        var meshInfos = new List<MeshTextureInfo>();

        foreach (var instance in tileConfig.instances)
        {
            int texIndex = instance.texture - 1;
            int meshIndex = instance.meshidx - 1;
            var mesh = tileConfig.mesh[meshIndex].vertices;
            var uniform = instance.uniforms;
            var seg = instance.seg;
            var texture = Base64ToTexture.ConvertBase64ToTexture(tileConfig.base64Textures[texIndex]);

            meshInfos.Add(new MeshTextureInfo(texture, mesh, uniform.vSeamOffset, uniform.vTextureSize, uniform.vLocalTransform[0], uniform.vTransform[0], seg));
        }

        // Time.time is the shared file prefix, e.g. ResTexture/12.5_FloorCombineManager_256.png;
        // it stays fixed within a frame, so a second call in the same frame overwrites the first
        // call's files.
        var id = Time.time;

        // SaveTexture.ResizeTexture copies the width×height region that starts at pixel (0,0) of
        // its source, so the 256 file is a 256×256 corner of this 1024 combine, while the last
        // export copies its 4096 combine whole.
        var combinedTexture = CombineTexturesWithMesh(meshInfos, 1024, 1024);
        var clippedTexture = SaveTexture.ResizeTexture(combinedTexture, 256, 256);
        // nameof always gives FloorCombineManager, for every subclass; the ResTexture folder is
        // resolved against the working directory and must already exist, since File.WriteAllBytes
        // creates no folders.
        SaveTexture.SaveTextureAsPNG(clippedTexture, $"ResTexture/{id}_{nameof(FloorCombineManager)}_256.png");
        Destroy(combinedTexture);
        Destroy(clippedTexture);

        combinedTexture = CombineTexturesWithMesh(meshInfos, 2048, 2048);
        clippedTexture = SaveTexture.ResizeTexture(combinedTexture, 1024, 1024);
        SaveTexture.SaveTextureAsPNG(clippedTexture, $"ResTexture/{id}_{nameof(FloorCombineManager)}_1024.png");
        Destroy(combinedTexture);
        Destroy(clippedTexture);

        combinedTexture = CombineTexturesWithMesh(meshInfos, 4096, 4096);
        clippedTexture = SaveTexture.ResizeTexture(combinedTexture, 2048, 2048);
        SaveTexture.SaveTextureAsPNG(clippedTexture, $"ResTexture/{id}_{nameof(FloorCombineManager)}_2048.png");
        Destroy(combinedTexture);
        Destroy(clippedTexture);

        combinedTexture = CombineTexturesWithMesh(meshInfos, 4096, 4096);
        clippedTexture = SaveTexture.ResizeTexture(combinedTexture, 4096, 4096);
        SaveTexture.SaveTextureAsPNG(clippedTexture, $"ResTexture/{id}_{nameof(FloorCombineManager)}_4096.png");
        Destroy(combinedTexture);
        Destroy(clippedTexture);
        meshInfos.ForEach(meshInfo => Destroy(meshInfo.sourceTexture));
    }

    /// <summary>
    /// Converts degrees to the radians the shader property takes, e.g. 90 becomes about 1.5708; a
    /// null material, or one without _uGlobalRotate, is only logged.
    /// </summary>
    public void SetTextureRotate(float deg)
    {
        var material = GetCurrentMaterial();

        if (material == null)
        {
            Debug.Log($"Material Is Null");
            return;
        }

        if (material.HasProperty("_uGlobalRotate"))
        {
            Debug.Log($"Material Set Floor GlobalRotate {deg}");
            material.SetFloat("_uGlobalRotate", Mathf.Deg2Rad * deg);
            return;
        }

        Debug.Log($"Material Not HasProperty _uGlobalRotate");
    }

    /// <summary>
    /// Paints each mesh info's texture onto a transparent width×height canvas, and later entries
    /// overwrite earlier ones where they overlap.
    /// </summary>
    public Texture2D CombineTexturesWithMesh(List<MeshTextureInfo> meshInfos, int width, int height)
    {
        // Create a new Texture2D
        Texture2D combinedTexture = new Texture2D(width, height);

        // Fill the texture with transparent color
        Color[] fillColor = new Color[width * height];
        // Every pixel is first set to transparent, so areas that no mesh covers stay transparent
        // in the result.
        for (int i = 0; i < fillColor.Length; i++)
        {
            fillColor[i] = Color.clear;
        }
        combinedTexture.SetPixels(fillColor);

        // Apply the mesh mask and combine the textures
        foreach (var meshInfo in meshInfos)
        {
            // For each pixel in the mesh's UV bounds, combine the textures
            for (int y = 0; y < meshInfo.textureHeight; y++)
            {
                // Walks the source texture's own pixel grid and turns each pixel into a UV in the
                // 0 to 1 range that IsInMesh tests against the mesh.
                for (int x = 0; x < meshInfo.textureWidth; x++)
                {
                    // Get the UV coordinates of the pixel
                    Vector2 uv = new Vector2((float)x / meshInfo.textureWidth, (float)y / meshInfo.textureHeight);

                    // Check if the UV coordinates are within the mesh's UV bounds
                    if (meshInfo.IsInMesh(uv))
                    {
                        // Calculate the coordinates of the pixel in the new texture
                        int xNew = (int)(meshInfo.position.x + x * meshInfo.scale.x) % width;
                        // The target is position plus pixel index times scale, truncated and then
                        // wrapped by modulo: position.x 100, scale.x 2 and x 2000 give 4100 % 4096
                        // = 4 on a 4096 canvas.
                        int yNew = (int)(meshInfo.position.y + y * meshInfo.scale.y) % height;

                        // Bilinear sampling at mip level 0 uses the same UV that passed the mesh
                        // test.
                        Color pixelColor = meshInfo.sourceTexture.GetPixelBilinear(uv.x, uv.y, 0);

                        // Set the color of the pixel in the new texture
                        combinedTexture.SetPixel(xNew, yNew, pixelColor);
                    }
                }
            }
        }

        // Actually apply the color changes
        combinedTexture.Apply();

        return combinedTexture;
    }
}

using evteRio;
using UnityEngine;

// Unity's part: the plug-in's assets as blank placeholders, and the scene object that Detect finds.
public static class UnityHost
{
    public static GameObject Start()
    {
        Resources.Add("UVPaint/QuadMaterial", new Material(new Shader()));
        Resources.Add("UVPaint/EmptyShader", new Shader());
        Resources.Add("UVPaint/IgnoreProjector", new Shader());
        Resources.Add("UVPaint/UnwrapTexture", new Texture2D(1, 1));
        Resources.Add("EmptyTexture", new Texture2D(1, 1));

        var prefab = new GameObject("Shaders");
        ShadeCont shaders = prefab.AddComponent<ShadeCont>();
        shaders.PC = new Shader();
        shaders.PCTwoSides = new Shader();
        shaders.RestorePC = new Shader();
        prefab.SetActive(false);
        Resources.Add("UVPaint/Shaders", prefab);

        return new GameObject("UVPaint");
    }
}

// Stand-in for the Unity engine: the enums the plug-in uses, with Unity's values.
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Quad = 5
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum CameraClearFlags
    {
        SolidColor = 2
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        LinuxPlayer = 13
    }
}

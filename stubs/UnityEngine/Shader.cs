// Stand-in for the Unity engine: a shader is a name; its globals feed only the renderer, which draws nothing.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static void SetGlobalTexture(string name, Texture value)
        {
        }

        public static void SetGlobalMatrix(string name, Matrix4x4 value)
        {
        }
    }
}

// Stand-in for the Unity engine: a shader is a name; its globals are only kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

        public static void SetGlobalTexture(string name, Texture value)
        {
            globals[name] = value;
        }

        public static void SetGlobalMatrix(string name, Matrix4x4 value)
        {
            globals[name] = value;
        }
    }
}

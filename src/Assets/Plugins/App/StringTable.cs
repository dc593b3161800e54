using System.Collections.Generic;

namespace App
{
    public static class StringTable
    {
        static readonly Dictionary<int, string> Table = new Dictionary<int, string>
        {
            { 1, "__TRASHCOLORED__" },
            { 27, "ProceduralTexture" },
            { 86, "UVPaint_Quad" },
            { 129, "UVPaint/QuadMaterial" },
            { 146, "UVPaint/EmptyShader" },
            { 169, "UVPaint/IgnoreProjector" },
            { 176, "UVPaint" },
            { 219, "UVPaint/UnwrapTexture" },
            { 224, "_UVPaint_UnwrapTex" },
            { 247, "UVPaint/Shaders" }
        };

        public static string Get(int offset)
        {
            return Table[offset];
        }
    }
}

using UnityEngine;

namespace evteRio
{
    public static class PaintManager
    {
        public static void DestroyUnusedTextures()
        {
            foreach (Texture texture in UVPaint.UnusedTextures)
                Object.Destroy(texture);
            UVPaint.UnusedTextures.Clear();
        }
    }
}

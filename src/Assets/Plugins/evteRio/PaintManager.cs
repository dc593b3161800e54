using UnityEngine;

namespace evteRio
{
    public static class PaintManager
    {
        public static void C()
        {
            foreach (Texture texture in UVPaint.UTC)
                Object.Destroy(texture);
            UVPaint.UTC.Clear();
        }
    }
}

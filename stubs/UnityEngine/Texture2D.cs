// Stand-in for the Unity engine: a texture whose pixels are read back and written as PNG.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                Array.Copy(from.pixels, (((int)source.y + y) * from.width + (int)source.x) * 4,
                    pixels, ((destY + y) * width + destX) * 4, (int)source.width * 4);
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }
}

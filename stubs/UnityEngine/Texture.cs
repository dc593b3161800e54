// Stand-in for the Unity engine: a texture's size and its RGBA pixels, four bytes each.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal readonly byte[] pixels;

        public TextureWrapMode wrapMode;

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public int width { get; }

        public int height { get; }
    }
}

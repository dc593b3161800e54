// Stand-in for the Unity engine: a texture that a camera renders into; the stand-in draws nothing.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height)
        {
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }
    }
}

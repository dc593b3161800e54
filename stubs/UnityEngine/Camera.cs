// Stand-in for the Unity engine: an orthographic camera's settings and matrices; Render draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 1;
        public bool orthographic;
        public CameraClearFlags clearFlags;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.identity;
                m[0, 0] = 1 / (orthographicSize * aspect);
                m[1, 1] = 1 / orthographicSize;
                m[2, 2] = -2 / (farClipPlane - nearClipPlane);
                m[2, 3] = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
                return m;
            }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                // rows: the camera's right, up and back, as Unity's camera space looks down -z
                Quaternion r = transform.rotation;
                Vector3[] axes = { r * Vector3.right, r * Vector3.up, -(r * Vector3.forward) };
                Matrix4x4 m = Matrix4x4.identity;
                for (int row = 0; row < 3; row++)
                {
                    m[row, 0] = axes[row].x;
                    m[row, 1] = axes[row].y;
                    m[row, 2] = axes[row].z;
                    m[row, 3] = -Vector3.Dot(axes[row], transform.position);
                }
                return m;
            }
        }

        public void Render()
        {
        }
    }
}

// Stand-in for the Unity engine: the box of an orthographic camera and the test of bounds against it.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, right = t.rotation * Vector3.right, up = t.rotation * Vector3.up, forward = t.rotation * Vector3.forward;
            float height = camera.orthographicSize, width = height * camera.aspect;
            return new[]
            {
                new Plane(right, p - right * width),
                new Plane(-right, p + right * width),
                new Plane(up, p - up * height),
                new Plane(-up, p + up * height),
                new Plane(forward, p + forward * camera.nearClipPlane),
                new Plane(-forward, p + forward * camera.farClipPlane)
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 e = bounds.size / 2;
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                float reach = System.Math.Abs(n.x) * e.x + System.Math.Abs(n.y) * e.y + System.Math.Abs(n.z) * e.z;
                if (Vector3.Dot(n, bounds.center) + plane.distance + reach < 0)
                    return false;
            }
            return true;
        }
    }
}

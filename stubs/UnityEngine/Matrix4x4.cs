// Stand-in for the Unity engine: a 4x4 matrix, indexed by row and column.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        float[] values;

        public float this[int row, int column]
        {
            get { return values == null ? 0 : values[row * 4 + column]; }
            set
            {
                var copy = new float[16];
                values?.CopyTo(copy, 0);
                copy[row * 4 + column] = value;
                values = copy;
            }
        }

        public static Matrix4x4 identity
        {
            get
            {
                var m = new Matrix4x4 { values = new float[16] };
                m.values[0] = m.values[5] = m.values[10] = m.values[15] = 1;
                return m;
            }
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var m = new Matrix4x4 { values = new float[16] };
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    for (int k = 0; k < 4; k++)
                        m.values[row * 4 + column] += a[row, k] * b[k, column];
            return m;
        }
    }
}

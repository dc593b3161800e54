using System.Collections.Generic;

namespace App
{
    public static class ConstantProvider
    {
        static readonly Dictionary<int, float> Table = new Dictionary<int, float>
        {
            { 616, 0 }, { 620, 5 }, { 624, 5 }, { 628, 8 }, { 632, 0 }, { 636, 0 },
            { 640, 1024 }, { 644, 1024 }, { 648, 24 }, { 652, 1 },
            { 656, 0 }, { 660, 0 }, { 664, 0.5f },
            { 668, 0 }, { 672, 3 }, { 676, 0.5f },
            { 680, 1 }, { 684, 1 }, { 688, 0.5f },
            { 692, 1 }, { 696, 3 }, { 700, 0.5f },
            { 704, 2 }, { 708, 2 }, { 712, 1 },
            { 716, 3 }, { 720, 3 }, { 724, 1 },
            { 728, 1 }, { 732, 1 }, { 736, 1 }, { 740, 1 }, { 744, 2 }, { 748, 0 },
            { 988, 0.01f }, { 992, 0 }, { 996, 0.1f }, { 1008, 1 }, { 1012, 0 }, { 1016, 0 }, { 1020, 0 },
            { 1036, 32 }, { 1056, 1 }, { 1068, 1 << 8 }, { 1172, 0 }
        };

        public static float GetFloat(int offset)
        {
            return Table[offset];
        }

        public static int GetInt(int offset)
        {
            return (int)Table[offset];
        }
    }
}

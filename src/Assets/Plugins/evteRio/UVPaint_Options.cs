using UnityEngine;

namespace evteRio
{
    public class UVPaint_Options
    {
        public float Decal_Size = 1;
        public bool is_TwoSided = false;
        public float Angle_in_Degrees = 0;
        public Color Decal_Color = Color.white;
        public float Normalized_Alpha = 1;
        public string Shader_Property_Name = "_MainTex";
        public bool Edit_As_SharedMaterial = false;
        public float Normalized_Deep_Alpha = 1;
    }
}

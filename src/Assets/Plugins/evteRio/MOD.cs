namespace evteRio
{
    public static class MOD
    {
        public const string id = "UVPaint_Texture";
    }
}

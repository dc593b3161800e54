using UnityEngine;

namespace evteRio
{
    public class ShadeCont : MonoBehaviour
    {
        public Shader PC;
        public Shader PCTwoSides;
        public Shader RestorePC;
    }
}

using UnityEngine;

namespace evteRio
{
    public class FixRenDec : MonoBehaviour
    {
        public static bool Fixed;
    }
}

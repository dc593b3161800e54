using UnityEngine;

namespace evteRio
{
    public class IgnoreUVPaint : MonoBehaviour
    {
    }
}

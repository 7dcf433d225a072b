// Stand-in for Kino's AnalogGlitch camera effect: only whether it is enabled, nothing drawn.
using UnityEngine;

namespace Kino
{
    public class AnalogGlitch : MonoBehaviour
    {
    }
}

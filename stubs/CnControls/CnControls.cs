// Stand-in for the CN Controls on-screen controls package (CnControls): axis values that the host
// sets in place of the on-screen sticks and buttons.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    // A direction pad; AxisMultiplier is 1 driving forward, -1 in reverse.
    public class DpadAxis : MonoBehaviour
    {
        public float AxisMultiplier = 1;
    }
}

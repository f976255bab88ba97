// Stand-in for the CnControls on-screen input package: a touchpad the host's finger drags, and
// the axes that the drag gives.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public class Touchpad : MonoBehaviour
    {
        public bool isDraging;

        /// <summary>The host's finger drags the pad by an amount on each axis.</summary>
        public void Drag(float horizontal, float vertical)
        {
            isDraging = true;
            CnInputManager.axes["Horizontal"] = horizontal;
            CnInputManager.axes["Vertical"] = vertical;
        }

        public void Release()
        {
            isDraging = false;
            CnInputManager.axes.Clear();
        }
    }

    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var value) ? value : 0; }
    }
}

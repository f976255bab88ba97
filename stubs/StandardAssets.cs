// Stand-in for Unity's Standard Assets: the cross-platform input registry, the aeroplane
// controller and propeller animator, and the auto camera. State only; no flight model.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> axes = new HashSet<string>();
        public static void RegisterVirtualAxis(string name) { axes.Add(name); }
        public static void UnRegisterVirtualAxis(string name) { axes.Remove(name); }
        public static bool AxisExists(string name) { return axes.Contains(name); }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        public float MaxEnginePower = 40;
        public bool Immobilized { get; private set; }
        public void Immobilize() { Immobilized = true; }
        public void setMaxEnginePower(float power) { MaxEnginePower = power; }
    }

    public class AeroplanePropellerAnimator : MonoBehaviour { }
}

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform Target { get; private set; }
        public void SetTarget(Transform newTransform) { Target = newTransform; }
    }
}

// Stand-in for Unity's standard-assets cross-platform input: virtual axes driven by an on-screen stick.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static void RegisterVirtualAxis(string name)
        {
            s_Axes[name] = 0;
        }

        // Zero for an axis nobody registered.
        public static float GetAxis(string name)
        {
            float v;
            s_Axes.TryGetValue(name, out v);
            return v;
        }

        // What dragging the stick does: sets a registered axis.
        public static void SetAxis(string name, float value)
        {
            if (s_Axes.ContainsKey(name))
            {
                s_Axes[name] = value;
            }
        }

        internal static void Reset() { s_Axes.Clear(); }
    }

    public class Joystick : MonoBehaviour
    {
        public void CreateVirtualAxes()
        {
            CrossPlatformInputManager.RegisterVirtualAxis("Horizontal");
            CrossPlatformInputManager.RegisterVirtualAxis("Vertical");
        }
    }
}

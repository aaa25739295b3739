// Stand-in for the Unity engine: Camera, a perspective projection onto the screen; draws nothing.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        // The first enabled, active camera whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in EngineHost.s_Behaviours)
                {
                    if (b is Camera c && c.m_On && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public void Render()
        {
        }

        // Pixels from the bottom left; z is the depth in front of the camera, which looks along
        // its forward (left-handed).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f) * v.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3((v.x / halfWidth + 1f) * 0.5f * Screen.width, (v.y / halfHeight + 1f) * 0.5f * Screen.height, v.z);
        }
    }
}

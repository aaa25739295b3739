/*
 * Produces a per-frame camera offset that shakes for a set time. StartShake resets progress and
 * sets the length, speed and scale. Each DoShake call adds the frame time to progress, samples two
 * Perlin noise tracks at a point driven by game time, maps them to -1..1 and weights them by the
 * falloff curve. After the length has passed, or before any shake starts since the length begins
 * at -1, it returns zero.
 */
using UnityEngine;

[System.Serializable]
public class CameraShake
{
    [HideInInspector]
    public float m_ShakeProgress = 0.0f;
    public float m_ShakeVelocity = 7.5f;
    public float m_ShakeScale = 0.5f;
    public AnimationCurve m_Falloff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
    [HideInInspector]
    public float m_ShakeLength = -1.0f;

    public void StartShake(float length, float velocity_modifier = 1.0f, float scale_modifier = 1.0f)
    {
        m_ShakeLength = length;
        m_ShakeProgress = 0.0f;
        // The modifiers replace the inspector speed and scale instead of multiplying them, so a
        // call with the defaults sets both to 1.
        m_ShakeVelocity = velocity_modifier;
        m_ShakeScale = scale_modifier;
    }

    public Vector3 DoShake()
    {
        if( m_ShakeLength > m_ShakeProgress)
        {
            m_ShakeProgress += Time.deltaTime;
            float time = Time.time * m_ShakeVelocity;

            // With a length of 0.5 seconds and 0.25 elapsed, the default curve is read at 0.5 and
            // gives 0.5, so the shake is at half strength.
            float delta = m_Falloff.Evaluate(m_ShakeProgress / m_ShakeLength);
            float scale = m_ShakeScale * delta;
            float x = (Mathf.PerlinNoise(time, 0f) - 0.5f) * 2.0f;
            float y = (Mathf.PerlinNoise(0f, time) - 0.5f) * 2.0f;
            return new Vector3(x, y, 0.0f) * scale;
        }
        return Vector3.zero;
    }
}

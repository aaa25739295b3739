/*
 * Spins and steers a wheel model from how its reference parent moves each frame. Update turns the
 * parent's change in position since the previous frame into a spin force that decays over time,
 * and adds that force to a running roll angle. Steering wheels also turn by the parent's change in
 * yaw, scaled and clamped, and are eased toward the combined rotation. Non-steering wheels just
 * roll further about their local X axis. Awake must settle the reference parent before Start
 * caches its position and yaw.
 */
using UnityEngine;

public class AnimatedWheel : MonoBehaviour
{
    public bool m_Steering = false;

    /// <summary>
    /// Multiplier that turns the distance the parent moved this frame into degrees of spin.
    /// </summary>
    private float m_Power = 5000.0f;
    private float m_CurrentRotationForce = 0.0f;
    private float m_CumulativeRotation = 0.0f;
    /// <summary>
    /// Multiplier from the parent's yaw change per frame to a steering angle in degrees; a 0.2
    /// degree turn gives 30, inside the 40 degree clamp.
    /// </summary>
    private float m_RScale = 150f;
    Vector3 m_LastPosition;
    float m_LastEuler = 0.0f;

    public bool debug;
    private Quaternion new_rotation;
    public bool m_RotateOnZ;
    public Transform m_ReferenceParent;

    void Awake()
    {
        // Falls back to the direct parent when none is set in the inspector, because Start and
        // Update read the reference parent's position and rotation.
        if (m_ReferenceParent == null)
        {
            m_ReferenceParent = transform.parent;
        }
    }

	void Start ()
    {
        m_LastPosition = m_ReferenceParent.position;
        m_LastEuler = GetEulerRotation();
	}

    float GetEulerRotation()
    {
        return m_ReferenceParent.rotation.eulerAngles.y;
    }

    void Update()
    {
        new_rotation = transform.localRotation;

        Vector3 rotation_direction = m_ReferenceParent.position - m_LastPosition;
        m_LastPosition = m_ReferenceParent.position;
        float force = m_Power * rotation_direction.magnitude * Time.deltaTime;
        // Max keeps the larger of the new force and the decaying previous one, so when the parent
        // stops suddenly the wheel keeps spinning and slows down.
        m_CurrentRotationForce = Mathf.Max(m_CurrentRotationForce, force);

        m_CumulativeRotation += m_CurrentRotationForce;
        // If we've got an absurd number, just reset to 0, assuming we won't ever exceed 1000 full rotations
        if (m_CumulativeRotation > 360000)
        {
            m_CumulativeRotation = 0;
        }

        // Each frame the force shrinks toward zero by the fraction deltaTime; at 60 fps that is
        // about 1.7 percent per frame.
        m_CurrentRotationForce = Mathf.Lerp(m_CurrentRotationForce, 0.0f, Time.deltaTime);

        if (m_Steering)
        {
            float euler = GetEulerRotation();
            // This is a raw difference of Euler y angles, so wrapping from 359 to 1 gives -358,
            // which times 150 the clamp below holds at -40.
            float diff = euler - m_LastEuler;
            m_LastEuler = GetEulerRotation();
            float rotation = diff * m_RScale;

            // We clamp rotation to prevent excessive flailing about of the wheels.
            Vector3 wheel_euler = new_rotation.eulerAngles;
            float clamped_rotation = Mathf.Clamp(rotation, -40, 40);
            // The roll angle is written as an absolute X angle instead of being added to the
            // current one.
            wheel_euler.x = m_CumulativeRotation;
            if( m_RotateOnZ )
            {
                wheel_euler.z = clamped_rotation;
                wheel_euler.y = 0.0f;
            }
            else
            {
                wheel_euler.y = clamped_rotation;
                wheel_euler.z = 0.0f;
            }
            // Linear interpolation to provide very light smoothing to the rotation of the wheels.
            new_rotation = Quaternion.LerpUnclamped(new_rotation, 
                Quaternion.Euler(wheel_euler), 
                Mathf.Clamp01(Time.deltaTime * 10));
        }
        else
        {
            // Adds m_CurrentRotationForce degrees about the local X axis each frame on top of the
            // current rotation.
            new_rotation = new_rotation * Quaternion.Euler(Vector3.left * -1.0f * m_CurrentRotationForce);
        }

        transform.localRotation = new_rotation;
    }
}

/*
 * Rotates an object about its up axis while the mouse is dragged horizontally after a click on its
 * collider. OnMouseDown records the start point. Update sets the rotation to the base rotation
 * turned by the drag offset times the sensitivity. OnMouseUp keeps the result as the new base, and
 * enabling the object resets it to identity.
 */
using UnityEngine;

public class ClickDrag : MonoBehaviour
{
    bool m_IsRotating;

    public float m_Sensitivity = 0.5f;

    Vector3 m_MouseReference = Vector3.zero;
    Quaternion m_RotationReference = Quaternion.identity;
    Quaternion m_OriginalRotation = Quaternion.identity;

    void Awake()
    {
        m_OriginalRotation = transform.localRotation;
    }

    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        m_RotationReference = Quaternion.identity;
        transform.localRotation = Quaternion.identity;
    }

    void OnMouseDown()
    {
        m_IsRotating = true;
        m_MouseReference = Input.mousePosition;
    }

    void OnMouseUp()
    {
        m_IsRotating = false;
        m_RotationReference = transform.localRotation;
    }

    void Update()
    {
        if (m_IsRotating)
        {
            Vector3 offset = Input.mousePosition - m_MouseReference;
            // Dragging 100 pixels to the right at 0.5 sensitivity gives -50 degrees.
            float yRotation = -offset.x * m_Sensitivity;
            transform.localRotation = m_RotationReference * Quaternion.AngleAxis(yRotation, Vector3.up);
        }
    }
}

/*
 * Puts the layer captured in Awake back onto the object each time it is enabled.
 */
using Protocol;
using UnityEngine;

[AddComponentMenu("")]
public class SpawnedObject : MonoBehaviour
{
    int m_CachedLayer;
    Vector3 m_Velocity;
    Vector3 m_AngularVelocity;

    void Awake()
    {
        m_CachedLayer = gameObject.layer;
    }

    void OnEnable()
    {
        gameObject.layer = m_CachedLayer;
    }
}

/*
 * Moves a bullet each frame along its own up axis at twice the speed given by its entity's
 * definition.
 */
using UnityEngine;


public class BulletEntityPlacement : EntityPlacement
{
    public override void SetEntity(Entity entity)
    {
        m_Entity = entity;
    }

    void Update()
    {
        transform.position += transform.up * m_Entity.Definition.Speed * Time.deltaTime * 2;
    }
}

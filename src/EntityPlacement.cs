/*
 * Abstract component holding a resource string, entity type and an Entity that subclasses bind
 * through SetEntity.
 */
using UnityEngine;

public abstract class EntityPlacement : MonoBehaviour
{
    public string m_Resource = string.Empty;

    public Protocol.eEntityType m_EntityType;

    [HideInInspector, SerializeField]
    public Entity m_Entity = null;

    public abstract void SetEntity(Entity entity);
};

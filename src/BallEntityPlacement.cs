/*
 * Registers the ball's placement with the level singleton when its entity is assigned, and plays
 * an effect where the ball stands when the network destroys it. SetEntity stores this instance as
 * the level's single ball placement, so assigning a later ball replaces the earlier one.
 * OnNetworkDestroy plays the same TANK effect for each of the four listed reasons, plays nothing
 * for any other reason, and returns true in every case.
 */
using UnityEngine;

public class BallEntityPlacement : EntityPlacement
{
    Vector3 m_Velocity;
    Vector3 m_CachedPosition;

    public override void SetEntity(Entity entity)
    {
        m_Entity = entity;
        LevelSingleton.instance.BallEntityPlacement = this;
    }

    public bool OnNetworkDestroy(Protocol.eDestroyReason reason)
    {
        switch (reason)
        {
            case Protocol.eDestroyReason.Collision:
                LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
                break;
            case Protocol.eDestroyReason.Fall:
                LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
                break;
            case Protocol.eDestroyReason.Damage:
                LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
                break;
            case Protocol.eDestroyReason.BulletImpact:
                LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
                break;
        }

        return true;
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the networked entities by id and applies the server's create, update, transform and
/// destroy packets to them.
/// </summary>
public class EntityManager : MonoBehaviour
{
	public static EntityManager instance;
	public Dictionary<uint, Entity> m_Entities = new Dictionary<uint, Entity>();

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		foreach (Entity entity in m_Entities.Values)
		{
			entity.Update(Time.deltaTime);
		}
	}

	public uint GetFirstEntityOwnedBy(uint player_id)
	{
		foreach (Entity entity in m_Entities.Values)
		{
			if (entity.m_PlayerId == player_id)
			{
				return entity.m_Id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Binds an unregistered Entity to each persistent placement, so server-side-only markers hide
	/// their visuals.
	/// </summary>
	public static void HideServerSidePersistenEntities()
	{
		PersistentEntitiesContainer container = FindObjectOfType<PersistentEntitiesContainer>();
		foreach (EntityPlacement placement in container.GetComponentsInChildren<EntityPlacement>(true))
		{
			Vector3 position = placement.transform.position;
			Protocol.Entity entity_data = new Protocol.Entity();
			entity_data.Definition = (uint)placement.m_EntityType;
			entity_data.Position = new Protocol.FloatVec2() { X = position.x, Y = position.z };
			// The inverse of Entity's world rotation, so the placement keeps its heading.
			entity_data.Rotation = -placement.transform.eulerAngles.y * Mathf.Deg2Rad;
			new Entity(0, entity_data, "", placement.gameObject);
		}
	}

	public Entity CreateEntity(uint id, Protocol.Entity entity_data)
	{
		Entity entity;
		if (m_Entities.TryGetValue(id, out entity))
		{
			entity.EntityData = entity_data;
			return entity;
		}
		entity = new Entity(id, entity_data);
		// An entity whose prefab failed to load has no object to update.
		if (entity.Initialized)
		{
			m_Entities[id] = entity;
		}
		return entity;
	}

	public void UpdateEntity(uint id, Protocol.Entity entity_data)
	{
		Entity entity;
		if (m_Entities.TryGetValue(id, out entity))
		{
			entity.EntityData = entity_data;
		}
	}

	public void TransformEntity(Protocol.PacketTransform transform)
	{
		Entity entity;
		if (m_Entities.TryGetValue(transform.Id, out entity))
		{
			entity.AddLocationAtTime(new Vector2(transform.Position.X, transform.Position.Y), transform.Rotation, Time.time);
			Protocol.Entity entity_data = entity.EntityData;
			entity_data.Position = transform.Position;
			entity_data.Rotation = transform.Rotation;
			entity.EntityData = entity_data;
		}
	}

	public void DestroyEntity(uint id, Protocol.eDestroyReason reason)
	{
		Entity entity;
		if (!m_Entities.TryGetValue(id, out entity))
		{
			return;
		}
		m_Entities.Remove(id);

		// A placement may keep its object (a fall leaves the car to its timed destroy).
		bool destroy = true;
		PlayerCharacter character = entity.m_EntityPlacement as PlayerCharacter;
		BallEntityPlacement ball = entity.m_EntityPlacement as BallEntityPlacement;
		if (character != null)
		{
			destroy = character.OnNetworkDestroy(reason);
		}
		else if (ball != null)
		{
			destroy = ball.OnNetworkDestroy(reason);
		}
		if (destroy)
		{
			Destroy(entity.m_GameObject);
		}
		entity.OnDestroy();
	}

	public void RemoveEntity(uint id)
	{
		DestroyEntity(id, Protocol.eDestroyReason.Silent);
	}

	/// <summary>
	/// On disconnect: every networked entity goes; the persistent placements stay.
	/// </summary>
	public void Clear()
	{
		foreach (Entity entity in m_Entities.Values)
		{
			Destroy(entity.m_GameObject);
			entity.OnDestroy();
		}
		m_Entities.Clear();
		LevelSingleton.instance.PlayerCharacter = null;
		LevelSingleton.instance.BallEntityPlacement = null;
	}
}

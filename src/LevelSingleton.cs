using UnityEngine;

/// <summary>
/// The level's hub: scene references, the local player's objects and the kept game state.
/// </summary>
public class LevelSingleton : MonoBehaviour
{
	public static LevelSingleton instance;

	////	Set in the scene
	//
	public Transform m_InstanceContainer;
	public Transform m_DynamicEntitiesContainer;
	public PhysicsWorld m_PhysicsWorld;
	public Simulation m_Simulation;
	public NetworkLayer m_Network;
	public GameCamera m_GameCamera;
	public PointOfInterest m_POI;
	public GameCanvas m_GameCanvas;
	public GameObject m_TankEffect;

	private GameObjectPool m_TankEffectPool;

	public enum Effect
	{
		TANK
	}

	public GameCanvas GameCanvas { get { return m_GameCanvas; } set { m_GameCanvas = value; } }
	public PlayerCharacter PlayerCharacter { get; set; }
	public Player LocalPlayer { get; set; }
	public BallEntityPlacement BallEntityPlacement { get; set; }
	public Protocol.PacketGameState GameStateData { get; private set; } = new Protocol.PacketGameState();
	public Protocol.eGameState GameState { get { return GameStateData.GameState; } }
	public uint PlayerEntityID { get { return HasPlayerEntity() ? PlayerCharacter.m_Entity.m_Id : 0; } }

	public static bool Exists()
	{
		return instance != null;
	}

	void Awake()
	{
		instance = this;
		DefinitionManager.Initialize();
	}

	void OnDestroy()
	{
		instance = null;
	}

	public bool HasPlayerEntity()
	{
		return PlayerCharacter != null && PlayerCharacter.m_Entity != null;
	}

	public void SetGameState(Protocol.PacketGameState state)
	{
		// Kept before the canvas hears of the change, so its handlers read the new data.
		bool changed = state.GameState != GameState;
		GameStateData = state;
		if (changed)
		{
			GameCanvas.OnStateChanged(state.GameState);
		}
	}

	public GameObject CreateEntity(string resource)
	{
		GameObject prefab = Resources.Load<GameObject>("Entities/" + resource);
		if (prefab == null)
		{
			return null;
		}
		GameObject go = Instantiate(prefab);
		go.SetActive(true);
		return go;
	}

	public void PlayEffect(Effect effect, Vector3 position, Quaternion rotation)
	{
		// TANK is the only effect; its pool is built on first use.
		if (m_TankEffectPool == null)
		{
			m_TankEffectPool = new GameObjectPool(m_TankEffect, GameObjectPool.ePoolType.REUSE, 4);
		}
		GameObject go = m_TankEffectPool.Spawn();
		go.transform.position = position;
		go.transform.rotation = rotation;
	}
}

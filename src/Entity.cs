/*
 * Ties one networked game entity to its protocol data and definition, the GameObject that renders
 * it, a Chipmunk body and shape, and a history of received transforms. The constructor looks up
 * the definition, creates or adopts the GameObject, records the spawn transform, and builds
 * physics only for definitions without Trigger. For auto-updating definitions, Update moves the
 * GameObject according to one update mode shared by every entity. The default mode pulls the
 * physics body toward the latest snapshot and eases rendering after it. OnDestroy removes the body
 * and shape from the level's space, and setting EntityData refreshes the render targets.
 */
using UnityEngine;
using ChipmunkSharp;

[System.Serializable]
public class Entity
{
	////	References
	//
	public GameObject m_GameObject;
	public uint m_Id = 0;
	public uint m_PlayerId = 0;

	[SerializeField]
    public Protocol.Entity m_EntityData;
	[SerializeField]
	public Protocol.Definition m_Definition;

	private string m_EntityName;
	private Vector3 m_CurrentPosition;
	private Quaternion m_CurrentRotation;
	/// <summary>
	/// Set true only as the constructor's last step, so it stays false when the GameObject fails to
	/// load and construction returns early.
	/// </summary>
	private bool m_Initialized = false;

	public TransformationHistory m_TransformationHistory;


	[HideInInspector]
	public EntityPlacement m_EntityPlacement;
	[HideInInspector]
	public cpBody m_PhysicsBody = null;
	private cpShape m_PhysicsShape = null;
	

	/// <summary>
	/// An empty resource falls back to the definition's resource, and a given GameObject is adopted
	/// instead of creating one. DefinitionManager must already hold this entity's definition, since
	/// its Resource and flags are read throughout.
	/// </summary>
	public Entity(uint id, Protocol.Entity entity_data, string resource = "", GameObject go = null)
	{
		////	Load Entity Data
		//
		m_EntityData = entity_data;
		m_Id = id;
		m_PlayerId = m_EntityData.PlayerId;

		//EntityData Definition
		m_Definition = DefinitionManager.Get(entity_data.Definition);

		////	GameObject
		//

		// Replace the resource path with the definitions, if there isn't an override.
		string entity_resource = string.IsNullOrEmpty(resource) ? m_Definition.Resource : resource;

		// Returning here leaves no transform history, no physics body, and Initialized false.
		if(go == null)
		{
			m_GameObject = LevelSingleton.instance.CreateEntity(entity_resource);
			if(m_GameObject == null)
			{
				Debug.LogWarning("Failed to load Entities/" + entity_resource);
				return;
			}
		}
		else
		{
			m_GameObject = go;
		}

		//Set the name of the GameObject
		UpdateName(entity_resource);

		//Set/Create the placement; For initialing
		m_EntityPlacement = m_GameObject.GetComponent<EntityPlacement>();
		if(m_EntityPlacement != null)
		{
			m_EntityPlacement.SetEntity(this);
		}

		//Set the parent container for all the Entities
		if(!m_Definition.Persistent && m_GameObject.transform.parent != LevelSingleton.instance.m_InstanceContainer)
		{
			// Non-persistent entities are moved under the dynamic container unless they are
			// already under the instance container; true keeps their world position.
			m_GameObject.transform.SetParent(LevelSingleton.instance.m_DynamicEntitiesContainer, true);
		}

		////	Update
		//
		UpdateRendering(true);
		
		////	Create Transform History
		//
		m_TransformationHistory = new TransformationHistory();
		m_TransformationHistory.Init(1.0f / 100.0f, 1.25f);


		////	Transform
		//
		AddLocationAtTime(new Vector2(m_EntityData.Position.X, m_EntityData.Position.Y), m_EntityData.Rotation, Time.time);

		////	Physics
		//

		if(!m_Definition.Trigger)
		{
			////	Create the body
			//
            if (m_Definition.Static)
            {
                m_PhysicsBody = cpBody.NewStatic();
            }
            else
            {
                // Mass comes from the definition with a moment of 1. The body is made dynamic even
                // for definitions flagged IsKinematic, such as the character.
                m_PhysicsBody = cpBody.New(m_Definition.Weight, 1.0f);
				m_PhysicsBody.SetBodyType(cpBodyType.DYNAMIC);
            }
			
			m_PhysicsBody.SetPosition(new cpVect(m_EntityData.Position.X, m_EntityData.Position.Y));
			m_PhysicsBody.SetAngle(m_EntityData.Rotation);
			if(m_Definition.Weight <= 0.0)
			{
				m_PhysicsBody.SetMass(1.0f);
			}

			// Only Circle creates a shape, centred on the body with CollisionDimensions.X as its
			// radius; for the character that is 0.5.
			switch(m_Definition.CollisionType)
            {
                case Protocol.eCollisionType.Circle:
					m_PhysicsShape = new cpCircleShape(m_PhysicsBody, m_Definition.CollisionDimensions.X, cpVect.Zero);
					break;
                case Protocol.eCollisionType.Box:
                    Debug.LogWarning("Box not implemented yet for: " + m_GameObject.name);
                    break;
            };

			//Add the body to the space
			LevelSingleton.instance.m_PhysicsWorld.m_PhysicsSpace.AddBody(m_PhysicsBody);

			// Friction and elasticity come from the definition; the sensor flag is set from
			// Trigger, which is false on this path.
			if(m_PhysicsShape != null)
			{
				m_PhysicsShape.SetFriction(m_Definition.Friction);
                m_PhysicsShape.SetElasticity(m_Definition.Elacticity);
				m_PhysicsShape.SetSensor(m_Definition.Trigger);
				LevelSingleton.instance.m_PhysicsWorld.m_PhysicsSpace.AddShape(m_PhysicsShape);
			}
		}

		m_Initialized = true;
	}

	public bool Initialized {get{return m_Initialized;}}
    public Protocol.Definition Definition { get { return m_Definition; } }

	/// <summary>
	/// Seconds of lag: TRANSFORM_HISTORY reads the history window from this long ago up to now.
	/// </summary>
	public static float TRANSFORMATION_HISTORY_DELAY = 0.325f;
	public static eUpdateType m_UpdateType = eUpdateType.PHYSICS_ASSISTED;

	//Re-used locals
	static Vector2 	gEntityPosition = Vector2.zero;
	/// <summary>
	/// Scratch vectors shared by all entities. Only x and z of the world vector are ever written,
	/// so rendered entities stay at height 0.
	/// </summary>
	static Vector3	gEntityWorldPosition = Vector3.zero;
	public void OnDestroy()
	{
		//Physics
		if(LevelSingleton.Exists())
		{
			if(m_PhysicsShape != null)
			{
				LevelSingleton.instance.m_PhysicsWorld.m_PhysicsSpace.RemoveShape(m_PhysicsShape);
			}
			if(m_PhysicsBody != null)
			{
				LevelSingleton.instance.m_PhysicsWorld.m_PhysicsSpace.RemoveBody(m_PhysicsBody);
			}
		}
	}

	/// <summary>
	/// Drives the local character from packed input, but only while the game state is Game; x is
	/// throttle and y is turn.
	/// </summary>
	public void UpdatPlayereState()
	{
		if(LevelSingleton.instance.GameState != Protocol.eGameState.Game)
		{
			return;
		}

		//Simulate locally
		
		Vector2 movement = LevelSingleton.instance.m_Simulation.PackedInputData;

		Protocol.Definition def = DefinitionManager.Get(Protocol.eEntityType.Character);

		float rotation_rate = 0.0275f;
		PlayerCharacter player_character = LevelSingleton.instance.PlayerCharacter;
		Vector2 velocity = movement;

		velocity.x = Mathf.Clamp(velocity.x, -0.75f, 1.0f);
		velocity.y = Mathf.Clamp(velocity.y, -1.0f, 1.0f);
		// Turn is scaled per frame. At 60 fps (delta 0.0167), a full turn gives 0.0275 × 0.0167 ×
		// 24 ≈ 0.011, which is doubled below to about 0.022 radians added to the angle.
		velocity.y *= rotation_rate * Time.deltaTime * 24.0f;

		bool boosting = LevelSingleton.instance.GameCanvas.m_BoostUI.m_ActuallyBoosting;
		// Boosting forces full throttle and multiplies speed by 2.85, so the character's 3.8
		// becomes 10.83.
		if(boosting)
		{
			velocity.x = 1.0f;
		}

		if(velocity.y != 0.0)
		{
			//rotate the character
			m_PhysicsBody.SetAngle(m_PhysicsBody.GetAngle() + (velocity.y * 2.0f));
		}

		if(velocity.x != 0.0)
		{
			//Move the character
			const float base_speed = 0.0f;
			float speed = def.Speed;
			if(boosting)
			{
				speed *= 2.85f;
			}

			// With base_speed 0 the vector is (-sin a, cos a) × vel_x, so angle 0 pushes along +Y
			// and angle π/2 pushes along -X.
			float vel_x = velocity.x * speed;
			float angle = m_PhysicsBody.GetAngle();
			float cos_angle = Mathf.Cos(angle);
			float sin_angle = Mathf.Sin(angle);

			if(m_Definition.ForceSetsVelocity == true)
			{
				m_PhysicsBody.SetVelocity(new cpVect(cos_angle * base_speed  -  sin_angle * vel_x, 
			                                         sin_angle * base_speed  +  cos_angle * vel_x));
			}
			else
			{
				m_PhysicsBody.SetForce(new cpVect(cos_angle * base_speed  -  sin_angle * vel_x, 
			                                  	  sin_angle * base_speed  +  cos_angle * vel_x));
			}
		}
		else
		{
			// Without throttle, the force set by an earlier frame is cleared.
			m_PhysicsBody.SetForce(cpVect.Zero);
		}
	}
	
	////	Internals
	//
	public void UpdateName(string resource)
	{
		m_EntityName = string.Concat("[",  m_Id.ToString(), "] ", resource);
		m_GameObject.name = m_EntityName;
	}
	
	/// <summary>
	/// Maps the protocol's 2D position (X, Y) onto world X and Z at height 0, and its rotation in
	/// radians to a negated yaw in degrees, so π/2 becomes -90. Without force_position, only the
	/// targets used by the easing modes change.
	/// </summary>
	private void UpdateRendering(bool force_position)
	{
		//world space position
		m_CurrentPosition = new Vector3(m_EntityData.Position.X, 0.0f, m_EntityData.Position.Y);
		m_CurrentRotation = Quaternion.Euler(new Vector3(0.0f, -m_EntityData.Rotation*Mathf.Rad2Deg, 0.0f));
		
		if(force_position)
		{
			//set the position
			m_GameObject.transform.position = m_CurrentPosition;
			
			//Set the target rotation
			m_GameObject.transform.rotation = m_CurrentRotation;
		}
	}

	public void AddLocationAtTime(Vector2 position, float rotation, float time)
	{
		//Store a snapshot instead of using m_EntityData as the time is relative to the client; not the server
		m_TransformationHistory.Write(position, rotation, time, false);
    }

	/// <summary>
	/// Does nothing for definitions without AutoUpdates. delta_time is used only by the first two
	/// modes; the others read Time.deltaTime.
	/// </summary>
	public void Update(float delta_time)
	{
		if(Definition.AutoUpdates == true)
		{
			switch(m_UpdateType)
			{
				// Lerp clamps t, so a delta of 0.02 moves a tenth of the remaining gap per frame,
				// and a delta over 0.2 snaps straight to the target.
				case eUpdateType.ESTIMATE_VELOCITY_IN_UPDATE:
				{
					//Move Towards
					const float LERP_SPEED = 5.0f;
					
					//postion & rotation
					m_GameObject.transform.position = Vector3.Lerp(m_GameObject.transform.position, m_CurrentPosition, delta_time*LERP_SPEED);
					m_GameObject.transform.rotation = Quaternion.Slerp (m_GameObject.transform.rotation, m_CurrentRotation, delta_time*LERP_SPEED);
				}
				break;
				case eUpdateType.DEFINITION_SLEED:
                {
					//postion & rotation
                    m_GameObject.transform.position = Vector3.Lerp(m_GameObject.transform.position, m_CurrentPosition, delta_time * m_Definition.Speed);
                    m_GameObject.transform.rotation = Quaternion.Slerp(m_GameObject.transform.rotation, m_CurrentRotation, delta_time * m_Definition.Speed);
                }
				break;
				case eUpdateType.LOCAL_SIMULATION:
				{
					cpVect pos = m_PhysicsBody.GetPosition();
					gEntityWorldPosition.x = pos.x;
					gEntityWorldPosition.z = pos.y;

					float char_rot = m_PhysicsBody.GetAngle();

					UpdatPlayereState();

					m_GameObject.transform.position = gEntityWorldPosition;
					m_GameObject.transform.rotation = Quaternion.Euler(new Vector3(0.0f, -char_rot * Mathf.Rad2Deg, 0.0f));
				}
				break;

				case eUpdateType.PHYSICS_ASSISTED:
				{
					float target_rotation = m_EntityData.Rotation;
					float current_rotation = m_PhysicsBody.GetAngle();
					float snapshot_time = 0.0f;
					Vector2 snapshot_position = Vector2.zero;
					Vector2 current_position = Vector2.zero;
					
					cpVect pos = m_PhysicsBody.GetPosition();

					current_position.x = pos.x;
					current_position.y = pos.y;
					Vector2 lvelocity = Vector2.zero;
					
					TransformationHistory.ReadResult read_result = m_TransformationHistory.ReadLatest(ref snapshot_position, ref target_rotation, ref lvelocity, ref snapshot_time);
					
					if(read_result != TransformationHistory.ReadResult.NO_DATA)
					{
						//Get distance
						float distance = Vector2.Distance(snapshot_position, current_position);
						
						//calc snapshot_lag
						float snapshot_lag = 1.0f - Mathf.Clamp01((Time.time - snapshot_time) / TRANSFORMATION_HISTORY_DELAY);
						
						//The ammount to pull the position_follow value towards the remote value
						float position_pull = 0.0f;
						float rotation_pull = 0.0f;
						const float position_pull_speed = 5.0f;
						const float rotation_pull_speed = 2.5f;
						const float position_delta_filter = 0.350f;
						// Gaps under 0.35 are ignored. Above that, the excess is eased with
						// SmoothStep and divided by 5, and past 1.5 the body snaps. A gap of 0.85
						// gives SmoothStep(0.5) = 0.5, so a pull of 0.1.
						if(distance > position_delta_filter)
						{
							float dist_pow = Mathf.SmoothStep(0.0f, 1.0f, (distance - position_delta_filter));
							position_pull =  dist_pow / 5.0f;
							if(distance > 1.5f) position_pull = 1.0f;
						}

						const float rotation_delta_filter = 0.125f;
						float angle = Mathf.Abs(current_rotation - target_rotation);
						// Rotation pull starts once the angles differ by more than 0.125 radians,
						// but its amount is taken from the position gap, divided by 3, and becomes
						// full past a gap of 1.
						if(angle > rotation_delta_filter)
						{
							float dist_pow = Mathf.SmoothStep(0.0f, 1.0f, (distance - position_delta_filter));
							rotation_pull =  dist_pow / 3.0f;
							if(distance > 1.0f) rotation_pull = 1.0f;
						}

						// A floor of speed × delta keeps convergence going inside the filters. At
						// delta 0.0167 that is about 0.083 for position and 0.042 for rotation, so
						// the 0.1 pull above would win.
						position_pull = Mathf.Clamp01(Mathf.Max(position_pull, position_pull_speed * Time.deltaTime));
						rotation_pull = Mathf.Clamp01(Mathf.Max(rotation_pull, rotation_pull_speed * Time.deltaTime));
						
						Vector2 position_follow = Vector2.Lerp(current_position, snapshot_position, position_pull);
						pos.x = position_follow.x;
						pos.y = position_follow.y;
						float rotation_follow = Mathf.Lerp(current_rotation, target_rotation, rotation_pull);
						//Set the new position
						m_PhysicsBody.SetPosition(pos);
						m_PhysicsBody.SetAngle(rotation_follow);
					}
					
					gEntityWorldPosition.x = pos.x;
					gEntityWorldPosition.z = pos.y;
					
					const float render_catchup_multi = 10.0f;
					// Rendering trails the body: at delta 0.0167 the factor is 0.25 + 0.167 ≈
					// 0.417 of the gap per frame.
					float render_catchup = Mathf.Clamp01(0.25f + (Time.deltaTime * render_catchup_multi));
					
					m_GameObject.transform.position = Vector3.Lerp(m_GameObject.transform.position, gEntityWorldPosition, render_catchup);
					m_GameObject.transform.rotation = Quaternion.Slerp (m_GameObject.transform.rotation, Quaternion.Euler(0.0f, -m_PhysicsBody.GetAngle() * Mathf.Rad2Deg, 0.0f), render_catchup);
					
					// Only the entity with the local player's id takes input; every other entity
					// has its body velocity blended toward the snapshot velocity at delta × 10.
					if(LevelSingleton.instance.PlayerEntityID != m_Id)
					{
						if(read_result != TransformationHistory.ReadResult.NO_DATA)
						{
							//Setting the velocity to the expected velocity will allow us to run them into objects, and effectively preform a simulation for things like collisions
							cpVect velocity = m_PhysicsBody.GetVelocity();
							float velocity_lerp_multi = Time.deltaTime * 10;
							velocity.x = Mathf.Lerp(velocity.x, lvelocity.x , velocity_lerp_multi);
							velocity.y = Mathf.Lerp(velocity.y, lvelocity.y , velocity_lerp_multi);
							m_PhysicsBody.SetVelocity(velocity);
						}
					}
					else
					{
						//We're running locally, so we are the source of truth
						UpdatPlayereState();
					}
				}
				break;

				case eUpdateType.TRANSFORM_HISTORY:
				{
					// Starts from the current entity data, passed by ref to Read with the window
					// from now minus TRANSFORMATION_HISTORY_DELAY up to now; the result code is
					// not checked.
					gEntityPosition.x = EntityData.Position.X;
					gEntityPosition.y = EntityData.Position.Y;
					float target_rotation = m_EntityData.Rotation;

					TransformationHistory.ReadResult read_result = m_TransformationHistory.Read(ref gEntityPosition, ref target_rotation, Time.time - TRANSFORMATION_HISTORY_DELAY, Time.time);

					gEntityWorldPosition.x = gEntityPosition.x;
					gEntityWorldPosition.z = gEntityPosition.y;

					const float render_catchup_multi = 10.0f;
					float render_catchup = Mathf.Clamp01(0.1f + (Time.deltaTime * render_catchup_multi));
					
					//postion & rotation
					m_GameObject.transform.position = Vector3.Lerp(m_GameObject.transform.position, gEntityWorldPosition, render_catchup);
					m_GameObject.transform.rotation = Quaternion.Slerp (m_GameObject.transform.rotation, Quaternion.Euler(0.0f, -target_rotation * Mathf.Rad2Deg, 0.0f), render_catchup);
				}
				break;

				case eUpdateType.CONVERGING_PREDICTION:
				{
					Debug.LogWarning("Not Implemented yet");
				}
				break;
			}
		}
	}

	public enum eUpdateType
	{
		ESTIMATE_VELOCITY_IN_UPDATE,
		DEFINITION_SLEED,
		TRANSFORM_HISTORY,
		LOCAL_SIMULATION,
		PHYSICS_ASSISTED,
		CONVERGING_PREDICTION
	}

	bool m_EstimateVelocityInUpdate = true;

	////	Properties
	//
	public Protocol.Entity EntityData{ get{return m_EntityData;} set{m_EntityData = value; UpdateRendering(false);} }
};

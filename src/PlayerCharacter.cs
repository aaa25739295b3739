/*
 * Drives the visible side of a networked player entity: binding it to its entity, choosing a skin,
 * tinting trail and skin by team, spawning a boost trail at speed and pulsing its scale after a
 * power-up. SetEntity does the one-time setup, while Update derives velocity from position changes
 * every frame. OnDisable clears the entity link, which PlayerGUI takes as its cue to destroy the
 * name label.
 */
using UnityEngine;
using Protocol;
using Color = UnityEngine.Color;

public class PlayerCharacter : EntityPlacement
{
	public uint m_PlayerId;

	public Outfitter m_Outfitter;
	public TrailRenderer m_TrailRenderer;
	
	GameObject m_TrailRenderInstance;
	
	private static Color BLUE_TEAM_TRAIL_COLOR = new Color(0f, 0f, 1f, 0.3f);
	private static Color RED_TEAM_TRAIL_COLOR = new Color(1f, 0f, 0f, 0.3f);

	public override void SetEntity(Entity entity)
	{
		m_Entity = entity;
		m_PlayerId = m_Entity.m_PlayerId;
		
		// Only the character owned by this client becomes the level's PlayerCharacter.
		if (LevelSingleton.instance.m_Network.LocalPlayerId == m_Entity.m_PlayerId)
		{
			LevelSingleton.instance.PlayerCharacter = this;
			// Sets drive mode only while the camera is static, so a mode the player already
			// picked is kept on respawn.
			if (LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode == CameraMode.eCameraModes.STATIC)
			{
				LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode = CameraMode.eCameraModes.DRIVE;
			}
		}
		
		LevelSingleton.instance.GameCanvas.SpawnPlayer(this);

		// Set skin
		Protocol.Player player = PlayerManager.Get(m_Entity.m_PlayerId);
		// -1 means no skin chosen; a missing skin or negative Body falls back to the entity id,
		// e.g. id 7 with 3 skins gives skin 1.
		int skinIndex = -1;
        if (player != null && player.Skin != null && player.Skin.Body >= 0)
        {
            skinIndex = player.Skin.Body;
        }
        if (skinIndex < 0) {
            skinIndex = (int)(entity.m_Id) % m_Outfitter.SkinCount();
        }
        m_Outfitter.SetSkin(skinIndex);
		
		UpdateTeam();
		
		if (entity.m_GameObject != null)
		{
			m_InitialScale = entity.m_GameObject.transform.localScale;
		}
	}

	float m_BoostingStateChangeCooldown = 1f;

	/// <summary>
	/// Reapplies colours only on the first call after binding or when the team has changed, so
	/// Update can call it every frame and a PlayerManager.ChangeTeam shows on the next frame.
	/// </summary>
	private void UpdateTeam()
	{
		if (m_Entity != null)
		{			
			Protocol.Player player = PlayerManager.Get(m_Entity.m_PlayerId);
			if (player != null)
			{
                if (!has_set_player || set_as_team != player.Team)
                {
                    set_as_team = player.Team;
                    has_set_player = true;
                    switch (player.Team)
                    {
                        case eTeamName.Blue:
                            m_TrailRenderer.material.SetColor("_TintColor", BLUE_TEAM_TRAIL_COLOR);
                            break;
                        case eTeamName.Red:
                            m_TrailRenderer.material.SetColor("_TintColor", RED_TEAM_TRAIL_COLOR);
                            break;
                        default:
                            Debug.Log("Invalid team");
                            break;
                    }

                    if (m_Outfitter.m_CurrentSkin != null)
                    {
                        m_Outfitter.m_CurrentSkin.SetTeam(player.Team);
                    }
                }
			}
		}
	}

	private Vector3 m_Velocity;
	private Vector3 m_CachedPosition;
	private float m_ForwardSpeed;
	
	/// <summary>
	/// -1000 means no pulse is running; CollectPowerup stores Time.time to start one.
	/// </summary>
	private float m_PowerUpCollected = -1000f;
	private float m_PowerUpDisplayTime = 0.6f;
	
	public AnimationCurve m_PowerUpAnimation = new AnimationCurve();
	
	bool m_Boosting = false;
	float m_LastBoostingStateChange = 0f;
	Vector3 m_InitialScale = Vector3.one;
	
	bool has_set_player = false;
	Protocol.eTeamName set_as_team;
	
	void OnDisable()
	{
		DestroyInTime destroyTRInTime = GetComponent<DestroyInTime>();
		if (destroyTRInTime != null)
		{
			destroyTRInTime.enabled = true;
		}
		
		m_Entity = null;
		// Reset so the next SetEntity reapplies team colours even if the team is unchanged.
		has_set_player = false;
	}

	/// <summary>
	/// Scales the direction of last frame's movement by 125 × fixed timestep (2.5 with a 0.02 s
	/// step) and adds -0.85 on z; a stationary character gets only the z part.
	/// </summary>
	public Vector3 DeathImpulse()
	{
		return m_Velocity.normalized*125f*Time.fixedDeltaTime + new Vector3(0f, 0f, -0.85f);
	}

	/// <summary>
	/// Disables per-frame updates and plays the tank effect for every listed reason except Silent;
	/// returns false only for Fall.
	/// </summary>
	public bool OnNetworkDestroy(eDestroyReason reason)
	{
		this.enabled = false;
		
		switch (reason)
		{
			case eDestroyReason.Collision:
			case eDestroyReason.Damage:
			case eDestroyReason.BulletImpact:
				LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
				return true;
			case eDestroyReason.Fall:
				LevelSingleton.instance.PlayEffect(LevelSingleton.Effect.TANK, transform.position, Quaternion.identity);
				return false;
			case eDestroyReason.Silent:
				break;
		}
		
		// default
		return true;
	}

	public void CollectPowerup()
	{
		m_PowerUpCollected = Time.time;
	}
	
	void Start()
	{
		// The first frame measures from where the character spawned.
		m_CachedPosition = transform.position;
	}

	void Update()
	{
		UpdateTeam();
		
		// The velocity is the per-frame displacement.
		m_Velocity = transform.position - m_CachedPosition;
		m_CachedPosition = transform.position;
		// Rotating the displacement into local space and dividing by frame time gives forward
		// units per second; the 0.5 lerp averages it with the last value, e.g. 2 and 6 give 4.
		m_ForwardSpeed = Mathf.Lerp(m_ForwardSpeed, (Quaternion.Inverse(transform.rotation)*m_Velocity).z/Time.deltaTime, 0.5f);
		
		// Hysteresis stops the trail flickering: boosting starts above 3.75, stops only below
		// 3.25, and changes state at most once per second.
		if (Time.time - m_LastBoostingStateChange > m_BoostingStateChangeCooldown)
		{
			float boostingThreshold = 3.75f;
			
			if (m_Boosting)
			{
				// Disable boosting
				if (m_ForwardSpeed < boostingThreshold - 0.5f)
				{
					// The clone is detached and handed to its DestroyInTime, so it stays where it
					// was left instead of following the character.
					m_TrailRenderInstance.transform.SetParent(null);
					m_TrailRenderInstance.GetComponent<DestroyInTime>().enabled = true;
					m_TrailRenderInstance = null;
					m_Boosting = false;
					m_LastBoostingStateChange = Time.time;
				}
			}
			else
			{
				// Enable boosting
				if (m_ForwardSpeed > boostingThreshold)
				{
					// Each boost gets a fresh copy of the template trail at the template's local
					// offset, cleared so it draws no line from old points.
					m_TrailRenderInstance = (GameObject)Object.Instantiate(m_TrailRenderer.gameObject);
					m_TrailRenderInstance.transform.SetParent(this.transform);
					m_TrailRenderInstance.transform.localPosition = m_TrailRenderer.transform.localPosition;
					m_TrailRenderInstance.SetActive(true);
					m_TrailRenderInstance.GetComponent<TrailRenderer>().Clear();
					m_Boosting = true;
					m_LastBoostingStateChange = Time.time;
				}
			}
		}
		
		if (m_PowerUpCollected > 0f)
		{
			float elapsedTime = Time.time - m_PowerUpCollected;
			
			// Over 0.6 s the scale follows the curve, e.g. 0.3 s after collection it is curve(0.5)
			// × the scale saved in SetEntity; past 1 the scale is restored.
			float percent = elapsedTime/m_PowerUpDisplayTime;
			float multiplier;
			
			if (percent > 1f)
			{
				m_PowerUpCollected = -1000f;
				
				this.transform.localScale = m_InitialScale;
			}
			else
			{
				multiplier = m_PowerUpAnimation.Evaluate(Mathf.Clamp01(percent));
				
				this.transform.localScale = multiplier*m_InitialScale;
			}
		}
	}
}

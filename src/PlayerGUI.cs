/*
 * Keeps a name label over a player character, refreshing its text from PlayerManager each frame
 * and destroying itself once the character is gone, disabled or unbound.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocol;

public class PlayerGUI: MonoBehaviour {
	
	public Text m_Title;
	public PlayerCharacter m_PlayerCharacter;
	Transform m_TargetTransform;
	CanvasGroup m_CanvasGroup;
	
	Protocol.Player m_Player = null;
	
	void Awake()
	{
		m_CanvasGroup = this.GetComponent<CanvasGroup>();
	}
	
	public void SetPlayer(PlayerCharacter player)
	{
		m_PlayerCharacter = player;
		this.gameObject.SetActive(true);
	}
	
	void Update()
	{
		if (m_PlayerCharacter == null || !m_PlayerCharacter.enabled || m_PlayerCharacter.m_Entity == null)
		{
			// Time to quit
			MonoBehaviour.Destroy(this.gameObject);
			return;
		}
		
		UpdatePosition(m_PlayerCharacter.transform);

		m_Player = PlayerManager.Get(m_PlayerCharacter.m_PlayerId);

		if (m_Player != null)
		{
			if (m_Title.text != m_Player.Name)
				m_Title.text = m_Player.Name;
		}
	}
	
	public void UpdatePosition(Transform target)
	{
		if (target != null)
		{
			Vector3 targetPosition = target.position;
			Vector3 targetScreenPosition = Camera.main.WorldToScreenPoint(targetPosition);
			
			float travelPercent = 0.9f; // 90%;
			// With 90% travel, maxDistancePercent is 0.95, so on a 1920-wide screen the label
			// shows only while x lies between 96 and 1824.
			float maxDistancePercent = 1f - (1f - travelPercent)*0.5f;
			
			float maxWidth = Screen.width*maxDistancePercent;
			float maxHeight = Screen.height*maxDistancePercent;
			
			// z > 0 rejects points behind the camera, which WorldToScreenPoint still maps to
			// screen coordinates.
			bool inMaxZone = (targetScreenPosition.z > 0 && 
				targetScreenPosition.x > (Screen.width - maxWidth) && 
				targetScreenPosition.y > (Screen.height - maxHeight) && 
				targetScreenPosition.x < maxWidth && 
				targetScreenPosition.y < maxHeight);
			
			if (inMaxZone)
			{
				// Position on screen
				targetScreenPosition.z = 0;
				targetScreenPosition.x = Mathf.Clamp(targetScreenPosition.x, Screen.width - maxWidth, maxWidth);
				// The label sits 60 pixels above the character's projected point.
				targetScreenPosition.y = Mathf.Clamp(targetScreenPosition.y, Screen.height - maxHeight, maxHeight) + 60;
				this.transform.position = targetScreenPosition;
				
				if (m_CanvasGroup.alpha < 1f)
				{
					m_CanvasGroup.alpha = 1f;
				}
			}
			else
			{
				// Off screen
				if (m_CanvasGroup.alpha > 0f)
				{
					m_CanvasGroup.alpha = 0f;
				}
			}
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the whole seconds left of the countdown state and hides itself once the state moves on.
/// </summary>
public class Countdown : MonoBehaviour
{
	public Text m_Display;

	private Protocol.PacketGameState m_State;
	private float m_TimeRemaining;

	void Update()
	{
		Protocol.PacketGameState state = LevelSingleton.instance.GameStateData;
		if (state.GameState != Protocol.eGameState.Countdown)
		{
			gameObject.SetActive(false);
			return;
		}
		// Each new state packet resets the time; between packets it counts down locally.
		if (state != m_State)
		{
			m_State = state;
			m_TimeRemaining = state.TimeRemaining;
		}
		m_TimeRemaining -= Time.deltaTime;
		m_Display.text = Mathf.CeilToInt(Mathf.Max(0.0f, m_TimeRemaining)).ToString();
	}
}

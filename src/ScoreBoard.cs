using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the teams' scores and the time left from the level's kept game state.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
	public Text m_RedScore;
	public Text m_BlueScore;
	public Text m_Time;

	private Protocol.PacketGameState m_State;
	private float m_TimeRemaining;

	public bool RedWinning()
	{
		return Score(Protocol.eTeamName.Red) > Score(Protocol.eTeamName.Blue);
	}

	public bool BlueWinning()
	{
		return Score(Protocol.eTeamName.Blue) > Score(Protocol.eTeamName.Red);
	}

	private uint Score(Protocol.eTeamName name)
	{
		foreach (Protocol.Team team in LevelSingleton.instance.GameStateData.Teams)
		{
			if (team.Name == name)
			{
				return team.Score;
			}
		}
		return 0;
	}

	void Update()
	{
		// Each new state packet resets the time; between packets it counts down locally.
		Protocol.PacketGameState state = LevelSingleton.instance.GameStateData;
		if (state != m_State)
		{
			m_State = state;
			m_TimeRemaining = state.TimeRemaining;
		}
		m_TimeRemaining = Mathf.Max(0.0f, m_TimeRemaining - Time.deltaTime);
		int seconds = Mathf.CeilToInt(m_TimeRemaining);
		m_Time.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
		m_RedScore.text = Score(Protocol.eTeamName.Red).ToString();
		m_BlueScore.text = Score(Protocol.eTeamName.Blue).ToString();
	}
}

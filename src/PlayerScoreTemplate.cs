/*
 * Shows a player's goals and assists and scores two per goal plus one per assist, e.g. 3 goals and
 * 1 assist give 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScoreTemplate : MonoBehaviour
{
	public Text m_PlayerName;
	public Text m_Goals;
	public Text m_Assists;
	
	public uint m_Score;
	
	public void SetScore(uint goals, uint assists)
	{
		m_Goals.text = goals.ToString();
		m_Assists.text = assists.ToString();
		
		m_Score = (goals*2) + assists;
	}	
}

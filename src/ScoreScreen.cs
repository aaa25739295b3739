using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While the score input is held, shows a row a player with goals and assists, best first.
/// </summary>
public class ScoreScreen : MonoBehaviour
{
	public GameObject m_Panel;
	public Transform m_Container;
	public PlayerScoreTemplate m_Template;

	private List<PlayerScoreTemplate> m_Rows = new List<PlayerScoreTemplate>();

	public void ShowScoreScreenInput(bool show)
	{
		// Called every frame; the rows are rebuilt only when the panel opens.
		if (show == m_Panel.activeSelf)
		{
			return;
		}
		m_Panel.SetActive(show);
		if (show)
		{
			Fill();
		}
	}

	private void Fill()
	{
		foreach (PlayerScoreTemplate row in m_Rows)
		{
			Destroy(row.gameObject);
		}
		m_Rows.Clear();

		foreach (Protocol.Player player in PlayerManager.PlayersDictionary.Values)
		{
			PlayerScoreTemplate row = Instantiate(m_Template.gameObject).GetComponent<PlayerScoreTemplate>();
			row.m_PlayerName.text = player.Name;
			row.SetScore(player.Goals, player.Assists);
			m_Rows.Add(row);
		}

		// Parented in score order, so the layout lists the best first.
		m_Rows.Sort((a, b) => b.m_Score.CompareTo(a.m_Score));
		foreach (PlayerScoreTemplate row in m_Rows)
		{
			row.transform.SetParent(m_Container, false);
			row.gameObject.SetActive(true);
		}
	}
}

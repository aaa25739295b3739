/*
 * Shows a restart message with animated dots while the game is over and the network is still
 * connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRestartingSpinner : MonoBehaviour
{
	
	private void Awake() 
	{
		m_RestartText.enabled = false;
	}

	private void Update()
	{
		if(LevelSingleton.instance.GameState == Protocol.eGameState.Gameover && LevelSingleton.instance.m_Network.m_Connected) 
		{
			if (m_RestartText.enabled == false)
				m_RestartText.enabled = true;
		} 
		else if (m_RestartText.enabled == true)
		{
			m_RestartText.enabled = false;
		}
		
		if (m_RestartText.enabled == true) 
		{
			// Time.time % 4 cycles from zero to three dots, one step per second: at 9.5 seconds it
			// gives one dot, so the text reads "Game Will Restart .".
			int dotCount = (int)(Time.time % 4);
			string s = m_Message;
			for (int i = 0; i < dotCount; i++)
			{
				s += " .";
			}
			
			if(m_RestartText.text != s)
				m_RestartText.text = s;
		}
	}
	
	public Text m_RestartText;
	public string m_Message = "Game Will Restart";
}

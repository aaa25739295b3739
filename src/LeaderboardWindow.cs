/*
 * Closing applies the dropdown's index as the quality level, lets the field renderer react, then
 * returns to the main menu's starting UI.
 */
using UnityEngine;
using UnityEngine.UI;


public class LeaderboardWindow : MonoBehaviour
{
	public Button m_Close;
	public Dropdown m_Quality;
	

	public void Awake()
	{
	}

	public void Close()
	{
		QualitySettings.SetQualityLevel(m_Quality.value, true);
		LevelSingleton.instance.GameCanvas.m_FieldRenderer.OnQualityChange();
		this.gameObject.SetActive(false);
		LevelSingleton.instance.GameCanvas.m_MainMenu.m_StartingUI.SetActive(true);
	}
}

/*
 * Drives the main menu. Window buttons show their window and hide the starting UI, which
 * LeaderboardWindow.Close shows again. Play and connect buttons pass the player name to the
 * network layer reached through LevelSingleton.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{
    public Text m_PlayerName;
	public Text m_Account;	
	public Text m_Goals;
	public Text m_Assists;
    public Button m_ConnectButton;
    public GameObject m_DirectConnectWidget;
    public Text m_DirectConnectIP;

    public GameObject m_StartingUI;
	public GameObject m_PlayerDetailsFrame;
	/// <summary>
	/// The options window uses the LeaderboardWindow type, so closing it also applies the quality
	/// dropdown.
	/// </summary>
	public LeaderboardWindow m_OptionsWindow;
	public CustomizeWindow m_CustomizeWindow;
    public LeaderboardWindow m_LeaderboardWindow;
    public ServerBrowserWindow m_ServerBrowserWindow;
    public Text m_WarningText;
    public GameObject m_DebugButton;
    
    public string GetPlayerName()
    {
        // The placeholder "Enter Name" yields an empty name, and any other text is returned with
        // the surrounding whitespace trimmed.
        return (m_PlayerName.text != "Enter Name") ? m_PlayerName.text.Trim() : string.Empty;
    }

	public void Awake()
	{
	}

    public void SetPlayerName(string player_name)
    {
        // Truncation to 16 characters happens before trimming, so leading spaces use up the limit:
        // a 20-character name with two leading spaces keeps 16 characters and can end as 14.
        player_name = player_name.Substring(0, Mathf.Min(16, player_name.Length));
        player_name = player_name.Trim();
        m_PlayerName.text = player_name;
        // Both the displayed Text and its InputField get the cleaned name, so the InputField must
        // be on the same object.
        InputField input = m_PlayerName.GetComponent<InputField>();
        input.text = player_name;
        m_PlayerDetailsFrame.SetActive(true); //this allows us to pass some info into other parts of the UI easier

    }

    public void OnEnable()
    {
        // Each time the menu is shown it starts on the starting UI with the direct-connect widget
        // closed.
        m_StartingUI.SetActive(true);
        m_DirectConnectWidget.SetActive(false);
    }

    public void OnServerBrowserPressed()
    {
        m_ServerBrowserWindow.gameObject.SetActive(true);
        m_StartingUI.gameObject.SetActive(false);
    }

    public void OnPracticePressed()
    {
        LevelSingleton.instance.m_Network.PlayOffline(GetPlayerName());
        this.gameObject.SetActive(false);
    }

    public void OnLeaderboardPressed()
    {
        m_LeaderboardWindow.gameObject.SetActive(true);
        m_StartingUI.gameObject.SetActive(false);
    }

    public void Options()
    {
        m_OptionsWindow.gameObject.SetActive(true);
        m_StartingUI.gameObject.SetActive(false);
    }

    public void Customize()
    {
        m_CustomizeWindow.gameObject.SetActive(true);
        m_StartingUI.gameObject.SetActive(false);
    }

    public void OnDebugPressed()
    {
        // Connects to a fixed local address on port 8080 and shows the connecting canvas.
        LevelSingleton.instance.m_Network.ConnectToServer("127.0.0.1:8080", GetPlayerName());
        LevelSingleton.instance.GameCanvas.m_ConnectingCanvas.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
    

    public void OnConnectPressed()
    {
        LevelSingleton.instance.m_Network.FindAndJoin();
    }

    public void DirectConnect()
    {
        LevelSingleton.instance.m_Network.m_ConnectingDescriptionString = "Direct Connect";
        LevelSingleton.instance.GameCanvas.m_ConnectingCanvas.gameObject.SetActive(true);
        var direct_ip = m_DirectConnectIP.text;
        // Only emptiness is checked, so any other text goes to ConnectToServer unchanged. The
        // connecting canvas is already visible in either case.
        bool valid = !string.IsNullOrEmpty(direct_ip);
        if (valid)
        {
            LevelSingleton.instance.m_Network.ConnectToServer(m_DirectConnectIP.text, GetPlayerName());
            
        }
        else
        {
            Debug.Log("Invalid Direct IP " + direct_ip);
            
        }
        
    }

    public void ToggleDirectConnect()
    {
        m_DirectConnectWidget.SetActive(!m_DirectConnectWidget.activeSelf);
    }
}

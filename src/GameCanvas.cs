/*
 * Central game UI that registers itself with LevelSingleton in Start and holds the panels other
 * code drives through it. Game state changes switch on the countdown or celebration panels or pick
 * the winner announcement. Chat and announcements are wrapped in rich-text colour tags and queued
 * on separate message displays. A player name pushed in from the hosting page goes straight to the
 * main menu once Start has run; before that it is stored and applied by OnEnable. ShowMainMenu and
 * HideMainMenu switch between menu and match, clearing the field mask, and ShowMainMenu also puts
 * the camera back in static mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameCanvas : MonoBehaviour
{
    public CanvasGroup m_CanvasContainer;
    public ConnectingScreen m_ConnectingCanvas;
    public ScoreBoard m_ScoreBoard;
    public Countdown m_Countdown;
    public Celebration m_Celebration;
    public BoostUI m_BoostUI;
    public GameObject m_MainMenuScene;
    public ScoreScreen m_ScoreScreen;
    public VictoryAnnouncement m_VictoryAnnouncement;
    public FieldRenderer m_FieldRenderer;
    public CameraMode m_CameraMode;
    public ChatHandler m_ChatHandler;
    public MessageQueue m_ChatDisplay;
    public MessageQueue m_AnnouncementDisplay;
    public MainMenu m_MainMenu;
    public Text m_ServerName;
    public GameObject m_TouchPad;
    public GameObject m_MobileJoystick;
    public GameObject m_InGameOptionsMenuButton;
    public Color m_AnnouncementColour;
    public Color m_AnnouncementNameColour;
    public Color m_ChatColour;
    /// <summary>
    /// Becomes true in Start; names that arrive before then are kept in m_NameOverride.
    /// </summary>
    private bool m_Setup = false;
    private string m_NameOverride = string.Empty;
    private bool m_ExternalNameSet = false;
	// Displays a player's UI when they spawn
	public Transform m_PlayerGUIBookmark;
	public PlayerGUI m_PlayerGUITemplate;


    public void FocusCanvasExternal(string p_focus)
    {
    }

    public void SetPlayerNameExternal(string player_name)
    {
        m_ExternalNameSet = true;
        // The container is shown even when the trimmed name turns out empty.
        m_CanvasContainer.gameObject.SetActive(true);
        string trimmedName = player_name.Trim();
        // Whitespace-only names trim to empty and are ignored.
        if (!string.IsNullOrEmpty(trimmedName))
        {
            if (m_Setup)
            {
                m_MainMenu.SetPlayerName(trimmedName);
            }
            else
            {
                m_NameOverride = trimmedName;
            }
        }
    }

    public void OnStateChanged(Protocol.eGameState state)
    {
        // Bit of a hack, let each handle it
        if (state == Protocol.eGameState.Countdown)
        {
            m_Countdown.gameObject.SetActive(true);
        }
        else if (state == Protocol.eGameState.Celebration)
        {
            m_Celebration.gameObject.SetActive(true);
        }
        else if (state == Protocol.eGameState.Gameover)
        {
            // Blue is checked before red, and if neither is winning a draw is announced.
            if (LevelSingleton.instance.GameCanvas.m_ScoreBoard.BlueWinning())
            {
                m_VictoryAnnouncement.BlueWins();
            }
            else if (LevelSingleton.instance.GameCanvas.m_ScoreBoard.RedWinning())
            {
                m_VictoryAnnouncement.RedWins();
            }
            else
            {
                m_VictoryAnnouncement.Draw();
            }
        }
    }

    public void ReceiveChatMessage(string message, Protocol.Player from)
    {
        // Only the sender's name and colon get the chat colour; with no sender the text is queued
        // bare.
        string nameMessage = from != null ? ("<color=" + ColorTypeConverter.ToRGBHex(m_ChatColour) + ">" + from.Name + ": </color>" + message) : message;
        m_ChatDisplay.QueueMessage(nameMessage, null);
    }

    public void ReceiveAnnouncement(string message, Protocol.Player player_a, Protocol.Player player_b)
    {
        if(player_a != null && !string.IsNullOrEmpty(player_a.Name))
        {
            // A placeholder whose player is missing or unnamed stays as literal text; name tags
            // nest inside the announcement-colour tag added below.
            message = message.Replace("[1]", 
                "<b><color=" + ColorTypeConverter.ToRGBHex(m_AnnouncementNameColour) + ">" + player_a.Name + "</color></b>");
        }
        if(player_b != null && !string.IsNullOrEmpty(player_b.Name))
        {
            message = message.Replace("[2]",
                "<b><color=" + ColorTypeConverter.ToRGBHex(m_AnnouncementNameColour) + ">" + player_b.Name + "</color></b>");
        }
        m_AnnouncementDisplay.QueueMessage(
            "<color=" + ColorTypeConverter.ToRGBHex(m_AnnouncementColour) + ">" + message + "</color>", null);
    }

    public void SetServerName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            // Null or empty hides the label instead of showing blank text.
            m_ServerName.gameObject.SetActive(false);
        }
        else
        {
            m_ServerName.gameObject.SetActive(true);
            m_ServerName.text = name;
        }
    }

    public void SpawnPlayer(PlayerCharacter player)
    {
        // Other players each get their own GUI instance under the bookmark, while the local player
        // gets the boost UI instead.
        if(LevelSingleton.instance.PlayerCharacter != player)
        {
            GameObject GUI = Instantiate(m_PlayerGUITemplate.gameObject);
            GUI.transform.SetParent(m_PlayerGUIBookmark);
            // Places the new GUI at the bookmark's origin.
            GUI.transform.localPosition = Vector3.zero;
            GUI.GetComponent<PlayerGUI>().SetPlayer(player);
        }
        else
        {
            m_BoostUI.Setup();
        }
    }

    void Start()
    {
        // Other components reach this canvas only through this assignment, so it is unavailable to
        // them before this Start runs.
        LevelSingleton.instance.GameCanvas = this;
        m_Setup = true;

        // Calls a function in the hosting web page, passing the revision string.
        Application.ExternalCall("GameInitializedExternal", AppVersion.GetRevisionString());

        // The joystick component is added at runtime, and its virtual axes are created after the
        // touch pad is activated.
        UnityStandardAssets.CrossPlatformInput.Joystick j = m_MobileJoystick.AddComponent<UnityStandardAssets.CrossPlatformInput.Joystick>();
        m_TouchPad.SetActive(true);
        j.CreateVirtualAxes();
        m_InGameOptionsMenuButton.SetActive(true);
    }

    void OnEnable()
    {
        // Applies a name that arrived before Start set m_Setup.
        if (!string.IsNullOrEmpty(m_NameOverride))
        {
            m_MainMenu.SetPlayerName(m_NameOverride);
        }
    }

    public void Disconnected()
    {
        m_ConnectingCanvas.gameObject.SetActive(false);
        // Hides the connecting screen and then goes back to the main menu.
        ShowMainMenu();
    }

    public void ShowMainMenu()
    {
        m_MainMenu.gameObject.SetActive(true);
        m_MainMenuScene.SetActive(true);
        m_ServerName.gameObject.SetActive(false);
        m_FieldRenderer.Clear();
        // Static mode makes the game camera's Update return early, so the pose restored next stays
        // put.
        LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode = CameraMode.eCameraModes.STATIC;
        LevelSingleton.instance.m_GameCamera.Restore();
    }

    public void HideMainMenu()
    {
        m_MainMenu.gameObject.SetActive(false);
        m_MainMenuScene.SetActive(false);
        // Both menu transitions wipe the field mask.
        m_FieldRenderer.Clear();
    }
}

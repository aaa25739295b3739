/*
 * In-game options overlay toggled by Escape or the "Options" button. While it is shown, the press
 * closes it; while it is hidden, the press opens it only when connected. Options opens the options
 * window in its place, and Disconnect hides it and asks the network to disconnect.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    public LeaderboardWindow m_OptionsWindow;
    public GameObject m_UI;

    public void Options()
    {
        m_OptionsWindow.gameObject.SetActive(true);
        m_UI.SetActive(false);
    }

    public void Disconnect()
    {
        m_UI.SetActive(false);
        LevelSingleton.instance.m_Network.ExternalDisconnect();
    }

    public void Close()
    {
        m_UI.SetActive(false);
    }

    public void ShowOptionsMenu()
    {
        m_UI.SetActive(true);
    }

    public void Update()
    {
        if(m_UI.activeSelf)
        {
            if( Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Options") )
            {
                Close();
            }
        }
        else if(LevelSingleton.instance.m_Network.m_Connected)
        {
            if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Options") )
            {
                ShowOptionsMenu();
            }
        }
    }
}

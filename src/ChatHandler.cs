/*
 * Opens a chat input field on Return and sends its text over the network. The field is shown only
 * while a player character exists. textInputActive tracks whether the field is open for typing,
 * and while it is, the chat display shows all messages. SendChatMessage sends non-empty text, then
 * clears and locks the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatHandler : MonoBehaviour
{
    public bool textInputActive;
    public InputField m_InputField;

    private NetworkLayer m_Network;
    private bool m_JustSentMessage;

    private void Start()
    {
        m_Network = LevelSingleton.instance.m_Network;
        m_InputField.gameObject.SetActive(false);
    }

    public void SendChatMessage()
    {
        // The next Update sees this flag, resets textInputActive and returns before reading
        // Return, so a Return pressed in the frame a message went out cannot reopen the field.
        m_JustSentMessage = true;
        // Empty text still closes the field but sends nothing.
        if (m_InputField.text != string.Empty)
        {
            m_Network.SendChatMessage(m_InputField.text);
        }

        m_InputField.text = string.Empty;
        m_InputField.interactable = false;
        m_InputField.DeactivateInputField();
    }

    public void OnDisable()
    {
        // Disabling while typing clears and locks the field so it does not stay focused when the
        // object comes back.
        if (textInputActive)
        {
            m_InputField.text = string.Empty;
            m_InputField.interactable = false;
            m_InputField.DeactivateInputField();
            textInputActive = false;
        }
    }



    private void Update()
    {
        if (LevelSingleton.instance.PlayerCharacter != null)
        {
            if (!m_InputField.gameObject.activeSelf)
            {
                m_InputField.gameObject.SetActive(true);
            }
        }
        else
        {
            if (m_InputField.gameObject.activeSelf)
            {
                m_InputField.gameObject.SetActive(false);
            }
            return;
        }

        if (m_JustSentMessage)
        {
            m_JustSentMessage = false;
            textInputActive = false;
            return;
        }

        if (!textInputActive
            && Input.GetKeyDown(KeyCode.Return)
            && !textInputActive)
        {
            m_InputField.interactable = true;
            textInputActive = true;
            m_InputField.ActivateInputField();
            m_InputField.Select();
            m_InputField.text = string.Empty;
        }

        if (textInputActive)
        {
            LevelSingleton.instance.GameCanvas.m_ChatDisplay.ShowAllMessages();
        }
    }
}

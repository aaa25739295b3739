/*
 * Holds the chosen camera mode and shows its name on a label. Start forces Drive mode. NextMode
 * cycles from Drive to Follow Ball to Follow Player and back to Drive, and Static enters the cycle
 * at Drive. Update shows the panel and accepts Q or the View button only outside Static mode,
 * while the network is connected and a player entity exists. Otherwise it hides the panel and
 * stops it catching clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMode : MonoBehaviour
{
    public Text m_ModeLabel;
    public eCameraModes m_CurrentMode = eCameraModes.STATIC;
    public CanvasGroup m_CanvasGroup;
    public Text m_InstructionLabel;

    public enum eCameraModes
    {
        STATIC,
        FOLLOW_PLAYER,
        FOLLOW_BALL,
        DRIVE,
    };

    // Use this for initialization
    public void Start()
    {
        m_InstructionLabel.text = "(Press to switch)";
        m_CanvasGroup.interactable = true;
        // This replaces the STATIC field default on every Start.
        m_CurrentMode = eCameraModes.DRIVE;
        UpdateUI();
    }

    public void NextMode()
    {
        switch (m_CurrentMode)
        {
            case eCameraModes.FOLLOW_BALL:
                m_CurrentMode = eCameraModes.FOLLOW_PLAYER;
                break;
            case eCameraModes.STATIC:
            case eCameraModes.FOLLOW_PLAYER:
                m_CurrentMode = eCameraModes.DRIVE;
                break;
            case eCameraModes.DRIVE:
                m_CurrentMode = eCameraModes.FOLLOW_BALL;
                break;
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        m_ModeLabel.text = CameraModeString();
    }

    private string CameraModeString()
    {
        switch (m_CurrentMode)
        {
            case eCameraModes.STATIC:
            // Static shares the Follow Ball label.
            case eCameraModes.FOLLOW_BALL:
                return "Follow Ball";
            case eCameraModes.FOLLOW_PLAYER:
                return "Follow Player";
            case eCameraModes.DRIVE:
                return "Drive";
            default:
                return "INVALID";
        }
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void Update()
    {
        if (m_CurrentMode != eCameraModes.STATIC
            && LevelSingleton.instance.m_Network.m_Connected
            && LevelSingleton.instance.HasPlayerEntity())
        {
            m_CanvasGroup.alpha = 1;
            m_CanvasGroup.blocksRaycasts = true;
            if (Input.GetKeyDown(KeyCode.Q) || Input.GetButtonDown("View"))
            {
                NextMode();
            }
        }
        else
        {
            m_CanvasGroup.blocksRaycasts = false;
            m_CanvasGroup.alpha = 0;
        }
    }
}

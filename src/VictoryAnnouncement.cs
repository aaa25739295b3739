/*
 * Shows one of three result banners, then fades and hides itself. Each result method enables
 * exactly one banner and activates the object, which runs OnEnable to restart the timer at full
 * opacity. Update then fades the banner over the final second.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryAnnouncement : MonoBehaviour
{
    public CanvasGroup m_CanvasGroup;

    public GameObject m_RedWins;
    public GameObject m_BlueWins;
    public GameObject m_Draw;

    float m_EnableTime;
    float m_VisibilityTime = 2.5f;

    public void OnEnable()
    {
        m_EnableTime = Time.time;
        m_CanvasGroup.alpha = 1.0f;
    }

    public void RedWins()
	{
        m_Draw.SetActive(false);
        m_BlueWins.SetActive(false);
        m_RedWins.SetActive(true);
        this.gameObject.SetActive(true);
	}

    public void BlueWins()
	{
        m_Draw.SetActive(false);
        m_BlueWins.SetActive(true);
        m_RedWins.SetActive(false);
        this.gameObject.SetActive(true);
    }

    public void Draw()
	{
        m_Draw.SetActive(true);
        m_BlueWins.SetActive(false);
        m_RedWins.SetActive(false);
        this.gameObject.SetActive(true);
    }

    public void Update()
    {
        float elapsedTime = Time.time - m_EnableTime;

        if (elapsedTime > m_VisibilityTime)
        {
            this.gameObject.SetActive(false);
        }
        else if (elapsedTime > (m_VisibilityTime - 1.0f))
        {
            // Alpha equals the seconds left: with 2.5 visible, alpha is 0.5 at 2.0 elapsed and
            // reaches 0 as the object hides.
            m_CanvasGroup.alpha = (m_VisibilityTime - elapsedTime);
        }
    }
}

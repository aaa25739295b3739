/*
 * Shows a message that fades out and then hides itself. Enabling the object restarts the
 * countdown. Each frame the countdown drops; the text keeps full colour while more than one second
 * remains, fades linearly over the last second, and the object deactivates at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Celebration : MonoBehaviour 
{
	private float m_TimeRemaining = 0.0f;
	public float m_CountdownTime = 1.0f;

    public Text m_Display;
    private Color m_BaseColour;
    private Color m_BaseClearColour;
    public float m_Scale = 1.0f;

    // Use this for initialization
    void Awake ()
	{
        m_BaseColour = m_Display.color;
        m_BaseClearColour = m_Display.color;
        m_BaseClearColour.a = 0.0f;
    }
	
    void OnEnable() 
	{
		m_TimeRemaining = m_CountdownTime;
	}

	// Update is called once per frame
	void Update ()
	{
		m_TimeRemaining -= Time.deltaTime;
		if (m_TimeRemaining <= 0) 
		{
			gameObject.SetActive(false);
		}
        else
        {
            // Min caps the blend at 1, so with the default one second countdown the fade starts at
            // once; at 0.25 seconds left the alpha is a quarter of the base alpha.
            m_Display.color = Color.Lerp(m_BaseClearColour, m_BaseColour, Mathf.Min(1, m_TimeRemaining));
        }
    }
}

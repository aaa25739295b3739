/*
 * Sets a label to a prefix plus the app revision string at Start. Each frame it makes the label
 * and its background match whether a chosen GameObject is active. With no toggling object set, the
 * widgets keep their editor state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildWaterMark : MonoBehaviour
{
    public GameObject m_VisibiltyToggledBy;
    public Image m_BuildStampBackground;
    public Text m_BuildStampTextWidget;
    public string m_BuildStampPrefix;

    // Use this for initialization
    void Start()
    {
        m_BuildStampTextWidget.text = m_BuildStampPrefix + AppVersion.GetRevisionString();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_VisibiltyToggledBy == null)
        {
            // Just leave the widgets as-is.
        }
        else if (m_VisibiltyToggledBy.activeSelf != m_BuildStampBackground.enabled)
        {
            m_BuildStampBackground.enabled = m_VisibiltyToggledBy.activeSelf;
            m_BuildStampTextWidget.enabled = m_VisibiltyToggledBy.activeSelf;
        }
    }
}

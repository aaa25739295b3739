/*
 * Tints a character's team pieces by setting the shader "_Tint" colour on each renderer's
 * material. Blue and Red get their fixed colours, and any other team is logged and gets white. The
 * property id is looked up once and shared by all instances. The pieces are rewritten only when
 * the first piece's tint differs from the wanted colour, so repeated calls with the same team
 * change nothing.
 */
using UnityEngine;

public class CharacterSkin : MonoBehaviour
{
    public Renderer[] m_TeamPieces;
    private static Color m_BlueTeamColor = new Color(0.2f, 0.2f, 1f, 1f);
    private static Color m_RedTeamColor = new Color(1f, 0.15f, 0.15f, 1f);
    private static int m_TintProperty = -1;

    public void SetTeam(Protocol.eTeamName team)
    {
        Color team_color = Color.white;

        switch (team)
        {
            case Protocol.eTeamName.Blue:
                team_color = m_BlueTeamColor;
                break;
            case Protocol.eTeamName.Red:
                team_color = m_RedTeamColor;
                break;
            default:
                Debug.Log("Invalid team");
                break;
        }

        if( m_TintProperty == -1)
        {
            m_TintProperty = Shader.PropertyToID("_Tint");
        }
        // The check reads only the first piece, so an empty array skips the loop and the other
        // pieces are assumed to match the first.
        if (m_TeamPieces.Length > 0 && team_color != m_TeamPieces[0].material.GetColor(m_TintProperty))
        {
            for (int i = 0; i < m_TeamPieces.Length; ++i)
            {
                m_TeamPieces[i].material.SetColor(m_TintProperty, team_color);
            }
        }
    }
}

/*
 * Holds a player's display name and colour as inspector-editable fields.
 */
using UnityEngine;
using Protocol;
using Color = UnityEngine.Color;

public class Player : MonoBehaviour 
{
	public string m_DisplayName;
	public Color m_DisplayColour;
}

/*
 * Keeps one car's skins and activates only the chosen one; _SetRandomTeam gives the current skin
 * team 0 or 1, because Unity's integer Random.Range excludes its upper bound.
 */
using UnityEngine;

/// <summary>
/// Holds a car's skins and shows only the current one.
/// </summary>
public class Outfitter : MonoBehaviour
{
	public CharacterSkin[] m_CharacterSkins;
	public CharacterSkin m_CurrentSkin;

	public int SkinCount()
	{
		return m_CharacterSkins.Length;
	}

	public void SetSkin(int index)
	{
		SetSkin(m_CharacterSkins[index]);
	}

	public void SetSkin(CharacterSkin skin)
	{
		m_CurrentSkin = skin;
		foreach (CharacterSkin character_skin in m_CharacterSkins)
		{
			character_skin.gameObject.SetActive(character_skin == skin);
		}
	}

	public void _SetRandomTeam()
	{
		m_CurrentSkin.SetTeam((Protocol.eTeamName)Random.Range(0, 2));
	}
}

/*
 * Registers itself as the level's single point of interest while enabled, and on disable clears
 * that slot only if no other point has taken it since.
 */
using UnityEngine;

public class PointOfInterest : MonoBehaviour
{
	public float m_IconHeightOffset = 0f;	
	public Color m_Colour = new Color(0.05f, 1f, 0.05f, 1f);
	
	public void OnEnable()
	{
		LevelSingleton.instance.m_POI = this;
	}
	
	public void OnDisable()
	{
		if (LevelSingleton.Exists() && LevelSingleton.instance.m_POI == this)
		{
			LevelSingleton.instance.m_POI = null;
		}
	}

	public Color GetColour()
	{
		return m_Colour;
	}
	
	public Vector3 OffsetPosition()
	{
		return this.transform.position + Vector3.up*m_IconHeightOffset;
	}
}

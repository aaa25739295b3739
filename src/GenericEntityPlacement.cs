/*
 * Stores the placed entity and, for server-side-only definitions, deactivates every direct child
 * so nothing of it shows.
 */
using UnityEngine;

public class GenericEntityPlacement : EntityPlacement 
{
	public override void SetEntity(Entity entity) 
	{
		m_Entity = entity;

		if(entity.Definition.ServerSideOnly)
		{
			for(int i = 0; i < transform.childCount; ++i)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of instances of one prefab; free instances are the inactive ones, and Spawn reactivates
/// one.
/// </summary>
public class GameObjectPool {

    public enum ePoolType
    {
        FIXED = 0,
        EXPANDING, //Adds new instances to the end of list when running out, useful for instances that need to persist
        REUSE //Reuses oldest pool instance when running out
    }

    private GameObject m_Object;

    private List<GameObject> m_Pool;

    private ePoolType m_PoolType = ePoolType.EXPANDING;

    private int m_PoolIndex = 0;

    public GameObjectPool(GameObject game_object, ePoolType pool_type, int pool_size)
    {
        m_Object = game_object;
        m_Pool = new List<GameObject>();
        m_PoolType = pool_type;
        for (int i = 0; i < pool_size; i++)
        {
            GameObject newInstance = AllocInstance();
            //Disable after spawn to populate pool
            newInstance.SetActive(false);
        }
    }

    public GameObject Spawn()
    {
        int poolSize = m_Pool.Count;
        for(int i = 0; i < poolSize; i++)
        {
            //look for non-active instance
            GameObject poolInstance = m_Pool[i];
            // Null entries, left by destroyed instances, are skipped.
            if (poolInstance != null && !poolInstance.activeInHierarchy)
            {
                //Found free instance spawn it
                m_PoolIndex = i;
                InitializeInstance(poolInstance);
                return poolInstance;
            }
        }
        switch (m_PoolType)
        {
            case ePoolType.EXPANDING:
                // No free instance was found try (allocate new instance)
                GameObject newInstance = AllocInstance();
                InitializeInstance(newInstance);
                // Resets the REUSE cursor; with a FIXED pool, no free instance returns null.
                m_PoolIndex = 0;
                return newInstance;
            case ePoolType.REUSE:
                // Pull oldest instance from pool, potentially restarting in-use objects
                int nextIndex = poolSize > 0 ? ++m_PoolIndex % poolSize : 0;
                GameObject oldestInstance = poolSize > 0 ? m_Pool[nextIndex] : AllocInstance();
                if (oldestInstance == null)
                {
                    // A destroyed instance gives its slot to a new one
                    oldestInstance = AllocInstance();
                    m_Pool.RemoveAt(poolSize);
                    m_Pool[nextIndex] = oldestInstance;
                }
                // Deactivating first makes the later SetActive(true) fire OnDisable and OnEnable
                // again.
                oldestInstance.SetActive(false);
                InitializeInstance(oldestInstance);
                return oldestInstance;
            default:
                return null;
        }
    }

    private void InitializeInstance(GameObject instanced_obj)
    {
        instanced_obj.SetActive(true);
    }

    private GameObject AllocInstance()
    {
        GameObject instance = Object.Instantiate(m_Object);
        // Important for removing instances
        instance.name = m_Object.name;
        SpawnedObject so = instance.GetComponent<SpawnedObject>();
        // Every pooled instance carries a SpawnedObject, added when the prefab lacks one.
        if (so == null)
        {
            instance.AddComponent<SpawnedObject>();
        }
        m_Pool.Add(instance);
        instance.transform.SetParent(LevelSingleton.instance.m_InstanceContainer);
        return instance;
    }
}

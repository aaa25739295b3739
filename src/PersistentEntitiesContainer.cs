using UnityEngine;
using Protocol;

public class PersistentEntitiesContainer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Runs once when this object starts, so the hiding happens as soon as it enters the scene.
        EntityManager.HideServerSidePersistenEntities();
	}
}

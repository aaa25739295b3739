/*
 * Destroys its GameObject m_Time seconds after Start, through a coroutine that waits and then
 * calls Destroy.
 */
using UnityEngine;
using System.Collections;
 
public class DestroyInTime : MonoBehaviour
{
	public float m_Time = 10.0f;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DeferredDestroy (m_Time));
	}
 
	private IEnumerator DeferredDestroy(float destroy_in_time)
	{
		yield return new WaitForSeconds(destroy_in_time);
		Destroy (gameObject);
	}
}

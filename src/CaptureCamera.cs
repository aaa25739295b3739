/*
 * Stops a camera from rendering on its own and renders it once into the given texture each time
 * Capture is called.
 */
using UnityEngine;

public class CaptureCamera : MonoBehaviour 
{
	public Camera m_Camera;

	void Awake()
	{
		m_Camera.enabled = false;
	}

	public void Capture(RenderTexture target)
	{
		m_Camera.targetTexture = target;
		m_Camera.Render();
	}
}

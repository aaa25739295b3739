using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what the network layer is connecting to.
/// </summary>
public class ConnectingScreen : MonoBehaviour
{
	public Text m_Description;

	void Update()
	{
		m_Description.text = LevelSingleton.instance.m_Network.m_ConnectingDescriptionString;
	}
}

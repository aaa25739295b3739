using UnityEngine;

/// <summary>
/// The server browser window; the main menu only opens it.
/// </summary>
public class ServerBrowserWindow : MonoBehaviour
{
}

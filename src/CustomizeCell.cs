/*
 * Represents one selectable skin slot: clicking it tells the parent window which cell was chosen,
 * then sends the cell's index to the network as the chosen skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeCell : MonoBehaviour
{
    public CustomizeWindow m_ParentWindow;
    public Button m_Button;
    [HideInInspector]
    public CharacterSkin m_CharacterSkin;
    public int m_Index;
    public GameObject m_LockedOverlay;
    public RawImage m_Item;

    public void OnClick()
    {
        m_ParentWindow.OnSelect(this);
        LevelSingleton.instance.m_Network.SetSkin(m_Index);
    }
}

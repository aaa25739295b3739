/*
 * Builds and runs a skin picker window. Start fills the frame layout group with one cell per skin
 * held by the outfitter, rendering each thumbnail by applying that skin and capturing it, then
 * reapplies the skin that was active before. The tab methods show one layout group and reorder the
 * tab buttons around the container background. OnEnable moves the game camera to the bookmark and
 * enables the spinner, and Close undoes both.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeWindow : MonoBehaviour
{
	public Button m_Close;
	public Image m_ContainerBackground;
	public LayoutGroup m_FrameLayoutGroup;
	public LayoutGroup m_WheelLayoutGroup;
	public LayoutGroup m_SpecialLayoutGroup;
	public Button m_FrameTabButton;
	public Button m_WheelTabButton;
	public Button m_SpecialTabButton;
	public CustomizeCell m_CustomizeCellTemplate;
	public Transform m_CameraBookmark;
	public Outfitter m_Outfitter;
	public CaptureCamera m_CaptureCamera;
	public ClickDrag m_Spinner;

	public void OnSelect(CustomizeCell cell)
	{
		m_Outfitter.SetSkin(cell.m_CharacterSkin);
	}

	public void SetFrameTab()
	{
		m_FrameLayoutGroup.gameObject.SetActive(true);
		m_WheelLayoutGroup.gameObject.SetActive(false);
		m_SpecialLayoutGroup.gameObject.SetActive(false);

		// Later siblings draw on top in Unity UI. The index just after the background puts the
		// active tab over it, and the index just before puts the others beneath it. The
		// background's index is read again for each call because every move can shift it.
		m_FrameTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() + 1);
		m_WheelTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
		m_SpecialTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
	}

	public void SetWheelTab()
	{
		m_FrameLayoutGroup.gameObject.SetActive(false);
		m_WheelLayoutGroup.gameObject.SetActive(true);
		m_SpecialLayoutGroup.gameObject.SetActive(false);

		m_FrameTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
		m_WheelTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() + 1);
		m_SpecialTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
	}

	public void SetSpecialTab()
	{
		m_FrameLayoutGroup.gameObject.SetActive(false);
		m_WheelLayoutGroup.gameObject.SetActive(false);
		m_SpecialLayoutGroup.gameObject.SetActive(true);

		m_FrameTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
		m_WheelTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() - 1);
		m_SpecialTabButton.transform.SetSiblingIndex(m_ContainerBackground.transform.GetSiblingIndex() + 1);
	}

	public void Start()
	{
		// Kept because AddItem applies every skin in turn to take thumbnails, which leaves the
		// last skin on the outfitter until it is set back below.
		CharacterSkin original_skin = m_Outfitter.m_CurrentSkin;
		for(int i = 0; i < m_Outfitter.m_CharacterSkins.Length; i++)
		{
			AddItem(m_Outfitter.m_CharacterSkins[i], m_FrameLayoutGroup, i);
		}

		m_Outfitter.SetSkin(original_skin);
		SetFrameTab();
	}

	public void AddItem(CharacterSkin skin, LayoutGroup container, int index)
	{
		GameObject item = GameObject.Instantiate(m_CustomizeCellTemplate.gameObject) as GameObject;
		CustomizeCell custom_cell = item.GetComponent<CustomizeCell>();
		custom_cell.m_Index = index;
		custom_cell.gameObject.SetActive(true);
		// SetParent keeps world scale by default, which can leave a local scale other than one;
		// resetting it makes the cell take the container's scale.
		custom_cell.transform.SetParent(container.transform);
		custom_cell.transform.localScale = Vector3.one;
		custom_cell.m_CharacterSkin = skin;

		// Falls back from ARGB32 to the platform default format, and then to ARGBHalf, which is
		// used without a further support check.
		RenderTextureFormat format = RenderTextureFormat.ARGB32;
		if(!SystemInfo.SupportsRenderTextureFormat(format))
		{
			format = RenderTextureFormat.Default;
		}
		if(!SystemInfo.SupportsRenderTextureFormat(format))
		{
			format = RenderTextureFormat.ARGBHalf;
		}

		// Each cell gets its own 128 by 128 texture with a 16-bit depth buffer, so thumbnails do
		// not overwrite one another.
		RenderTexture rt_thumb = new RenderTexture(128, 128, 16, format);
		m_Outfitter.SetSkin(skin);
		m_Outfitter._SetRandomTeam();
		m_CaptureCamera.Capture(rt_thumb);
		custom_cell.m_Item.texture = rt_thumb;
	}

	public void OnEnable()
	{
		LevelSingleton.instance.m_GameCamera.transform.position = m_CameraBookmark.position;
		LevelSingleton.instance.m_GameCamera.transform.rotation = m_CameraBookmark.rotation;
		m_Spinner.enabled = true;
	}

	public void Close()
	{
		gameObject.SetActive(false);
		LevelSingleton.instance.GameCanvas.m_MainMenu.m_StartingUI.SetActive(true);
		LevelSingleton.instance.m_GameCamera.Restore();

		m_Spinner.Reset();
		m_Spinner.enabled = false;
	}

	public class Skin
	{
		public enum eType
		{
			CAR,
			WHEEL,
			TRAIL
		}
		public string m_Name;
		public int m_Index;
		public bool m_Locked;
		public eType m_SkinType;
	}
}

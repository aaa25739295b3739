/*
 * Keeps an off-screen mask texture that a dedicated orthographic camera renders into, and
 * publishes it with the field's bounds as global shader values. Awake creates the texture and
 * measures the bounds, and Start then publishes both and points the camera at the texture, so
 * Awake's work must come first. Start also stacks raised copies of the field surface that are
 * flagged as grass. The quality level decides whether the camera runs always, on alternate frames
 * or not at all. While grass is dynamic, Update periodically blits the regrow material over the
 * mask, and Clear wipes the mask to black.
 */
using UnityEngine;

public class FieldRenderer : MonoBehaviour
{
    public Camera m_GrassCamera;
    public int m_RenderTargetResolutionX = 512;
    public int m_RenderTargetResolutionY = 512;
    public float m_RegrowTime = 0;
    private float m_LastRegrow = 0;
    public Material m_RegrowMaterial;
    private Texture m_SimpleTexture = null;
    public GameObject m_FieldSurface;
    public int m_GrassCopies;
    private float m_GrassOffset = 0.0065f;
    public RenderTextureFormat m_RenderTargetTextureFormat = RenderTextureFormat.ARGB32;
    private RenderTexture m_RenderTextureTarget;
    public Renderer m_FieldSurfaceRenderer;
    private Bounds m_FieldBounds;
    private bool m_DynamicGrass = true;
    private bool m_UpdateEveryOtherFrame = false;
    private bool m_UpdatePingPong = false;

    void Awake()
    {
        // Check for render target texture format support, fall back if necessary
        if (SystemInfo.SupportsRenderTextureFormat(m_RenderTargetTextureFormat) == false)
        {
            // Fallback chain: the requested format, then ARGBHalf, then ARGB32, then Default, each
            // tried only when the one before is unsupported.
            m_RenderTargetTextureFormat = RenderTextureFormat.ARGBHalf;
        }
        if (SystemInfo.SupportsRenderTextureFormat(m_RenderTargetTextureFormat) == false)
        {
            m_RenderTargetTextureFormat = RenderTextureFormat.ARGB32;
        }
        if(SystemInfo.SupportsRenderTextureFormat(m_RenderTargetTextureFormat) == false)
        {
            m_RenderTargetTextureFormat = RenderTextureFormat.Default;
        }

        m_RenderTextureTarget = new RenderTexture(m_RenderTargetResolutionX, m_RenderTargetResolutionY, 0,
            m_RenderTargetTextureFormat);
        // Repeat wrapping makes samples outside the 0..1 range tile instead of clamping.
        m_RenderTextureTarget.wrapMode = TextureWrapMode.Repeat;
        m_RenderTextureTarget.Create();

        m_FieldBounds = m_FieldSurfaceRenderer.bounds;
        Vector3 boundsSize = m_FieldBounds.size;
        // The depth is forced to twice the width whatever the renderer reports, e.g. a
        // 10-unit-wide surface gets a z size of 20; the centre is kept, so min.z moves.
        boundsSize.z = boundsSize.x * 2;
        m_FieldBounds.size = boundsSize;
    }


    // Use this for initialization
    void Start()
    {
        // Get the grass!
        SetupGrass();

        // Any shader can now sample the mask and map world x/z into it using the bounds vector set
        // next.
        Shader.SetGlobalTexture("_GlobalAlphaMaskTex", m_RenderTextureTarget);
        // Set bounds as vec4 (x,y) min coordinates and (z,w) size
        Shader.SetGlobalVector("_GlobalFieldBounds", new Vector4(m_FieldBounds.min.x, m_FieldBounds.min.z,
            m_FieldBounds.size.x, m_FieldBounds.size.z));

        // Setup camera
        m_GrassCamera.gameObject.SetActive(true);
        m_GrassCamera.targetTexture = m_RenderTextureTarget;
        // Uses the smaller bounds extent, e.g. 10 for a 10 by 20 field.
        m_GrassCamera.orthographicSize = Mathf.Min(m_FieldBounds.size.x, m_FieldBounds.size.z);
        
        Rect cameraRect = m_GrassCamera.rect;
        // Full viewport, so the camera fills the whole render texture.
        cameraRect.size = new Vector2(1f, 1f);
        m_GrassCamera.rect = cameraRect;

        // Initialize values
        m_LastRegrow = Time.time;

        // Applies the current quality level, which may switch off the camera just activated, and
        // clears the mask.
        OnQualityChange();
    }

    private void SetupGrass()
    {
        for (int i = 0; i < m_GrassCopies; i++)
        {
            GameObject newGrass = Object.Instantiate(m_FieldSurface);
            newGrass.transform.SetParent(m_FieldSurface.transform.parent);
            // Each copy sits one more step above the parent's origin, e.g. copies 0 and 2 at
            // 0.0065 and 0.0195; x and z are reset to 0.
            newGrass.transform.localPosition = new Vector3(0, m_GrassOffset * (i + 1), 0);

            FieldSurface[] grassSurfaces = newGrass.GetComponentsInChildren<FieldSurface>(true);
            for (int j = 0; j < grassSurfaces.Length; j++)
            {
                // Inactive children are included, so every FieldSurface in the copy is flagged as
                // grass.
                grassSurfaces[j].SetAsGrass(true);
            }
        }
    }

    void OnDestroy()
    {
        // Frees the texture's GPU memory when the component goes away.
        m_RenderTextureTarget.Release();
    }

    public void OnQualityChange()
    {
        int qualityLevel = QualitySettings.GetQualityLevel();
        bool dynamicGrass = qualityLevel != 0;
        m_DynamicGrass = dynamicGrass;
        // Level 0 disables dynamic grass, level 1 updates every other frame, and higher levels
        // update every frame.
        m_UpdateEveryOtherFrame = dynamicGrass && qualityLevel == 1;
        m_GrassCamera.gameObject.SetActive(m_DynamicGrass);
        Clear();
    }

    public void Clear()
    {
        Graphics.Blit(Texture2D.blackTexture, m_RenderTextureTarget);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_DynamicGrass && m_UpdateEveryOtherFrame)
        {
            // Flipping the camera's active state each frame makes it render only on alternate
            // frames.
            m_UpdatePingPong = !m_UpdatePingPong;
            m_GrassCamera.gameObject.SetActive(m_UpdatePingPong);
        }

        // Regrows once more than m_RegrowTime seconds have passed; with 0 it runs on every frame
        // in which time has advanced.
        if (m_DynamicGrass && Time.time > (m_LastRegrow + m_RegrowTime))
        {
            m_LastRegrow = Time.time;
            // The black source is only the blit input, so what is written into the mask depends on
            // the regrow material's shader.
            Graphics.Blit(Texture2D.blackTexture, m_RenderTextureTarget, m_RegrowMaterial);
        }
    }
}

/*
 * Selects shader variants on this object's mesh material by toggling keywords, and can override
 * its two colour properties. OnEnable applies the variant chosen in m_ShaderType and the colour
 * overrides each time the component is enabled. SetAsGrass can be called at any time to switch
 * between the animated and static grass keywords. Both do nothing when there is no MeshRenderer.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////
public class FieldSurface : MonoBehaviour
{
    /// <summary>
    /// Each value matches a shader keyword of the same name, and OnEnable leaves exactly one of the
    /// four enabled.
    /// </summary>
    public enum eShaderType
    {
        TEXTURED,
        FLAT,
        STRIPED,
        CAUTION,
    }
    public Color m_ColorOverride = Color.white;
    public Color m_AltColorOverride = Color.white;
    /// <summary>
    /// Colours are written to the material only when the matching flag is set, so the override
    /// colours are ignored by default.
    /// </summary>
    public bool m_SetColor;
    public bool m_SetAltColor;


    public eShaderType m_ShaderType;

    /////////////////////////////////////////////////////////////////////////////////
    public void SetAsGrass(bool to)
    {
        Renderer r = this.GetComponent<MeshRenderer>();
        if (r != null)
        {
            // Reading Renderer.material gives this renderer its own material instance, so keyword
            // and colour changes do not reach other objects that share the asset.
            Material m = r.material;


            // Exactly one of the two grass keywords ends up enabled, so the shader never sees both
            // or neither.
            if (to)
            {
                m.EnableKeyword("ANIMATED_GRASS");
                m.DisableKeyword("STATIC_GRASS");

            }
            else
            {
                m.DisableKeyword("ANIMATED_GRASS");
                m.EnableKeyword("STATIC_GRASS");
            }

            r.material = m;

        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    private void OnEnable()
    {
        Renderer r = this.GetComponent<MeshRenderer>();
        if (r != null)
        {
            Material m = r.material;

            switch (m_ShaderType)
            {
                case eShaderType.TEXTURED:
                    m.EnableKeyword("TEXTURED");

                    m.DisableKeyword("FLAT");
                    m.DisableKeyword("STRIPED");
                    m.DisableKeyword("CAUTION");
                    break;
                case eShaderType.FLAT:
                    m.DisableKeyword("TEXTURED");

                    m.EnableKeyword("FLAT");
                    m.DisableKeyword("STRIPED");
                    m.DisableKeyword("CAUTION");
                    break;
                case eShaderType.STRIPED:
                    m.DisableKeyword("TEXTURED");
                    m.DisableKeyword("FLAT");

                    m.EnableKeyword("STRIPED");
                    m.DisableKeyword("CAUTION");
                    break;
                case eShaderType.CAUTION:
                    m.DisableKeyword("TEXTURED");
                    m.DisableKeyword("FLAT");
                    m.DisableKeyword("STRIPED");

                    m.EnableKeyword("CAUTION");
                    break;
            }

            if (m_SetColor)
            {
                m.SetColor("_Color", m_ColorOverride);
            }

            if(m_SetAltColor)
            {
                m.SetColor("_AltColor", m_AltColorOverride);
            }

            r.material = m;
        }
    }

}

/*
 * Drives a screen-space marker for the level's point of interest. Each frame Update checks through
 * the level singleton whether the marker should show, tints it with the point's colour, and then
 * places it. When the target projects in front of the camera and inside the central 90 percent of
 * the screen, the marker sits over the target. Otherwise it is pinned near the screen border and
 * an arrow is turned toward the target. Showing the point starts a curve-driven scale pop, and
 * hiding it stops that pop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallIcon : MonoBehaviour
{
    public Image m_Point;
    public Image m_Direction;
    public float m_AnimationTime;
    public AnimationCurve m_AnimationScale;

    private Color m_DefaultColour;
	
	void Awake()
    {
        m_DefaultColour = m_Point.color;
    }

    /// <summary>
    /// Coroutines are stopped only on the visible-to-hidden change; the arrow is hidden every time.
    /// </summary>
    private void DisableIcon()
    {
        if (m_Point.enabled)
        {
            m_Point.enabled = false;
            StopAllCoroutines();
        }
        m_Direction.enabled = false;
    }

    /// <summary>
    /// The pop starts only on the hidden-to-visible change, so it is not restarted every frame
    /// while the icon stays visible.
    /// </summary>
    private void EnableIcon()
    {
        if (!m_Point.enabled)
        {
            m_Point.enabled = true;
            StopAllCoroutines();
            StartCoroutine(CheckPointAnimation());
        }
    }

    /// <summary>
    /// The icon shows only when a local player, a point of interest and a ball placement all exist.
    /// </summary>
    private bool ComputeShouldBeEnabled()
    {
        Player player = LevelSingleton.instance.LocalPlayer;
        bool enabled = LevelSingleton.instance.m_POI != null && player != null;
        if (player == null || LevelSingleton.instance.BallEntityPlacement == null)
        {
            enabled = false;
        }

        return enabled;
    }

    public void Update()
    {
        bool target_enabled = ComputeShouldBeEnabled();
        if (!target_enabled)
        {
            DisableIcon();
            return;
        }
        else
        {
            EnableIcon();
        }

        if (LevelSingleton.instance.m_POI != null)
        {
            if (m_Point.enabled)
            {
                m_Point.color = LevelSingleton.instance.m_POI.m_Colour;
            }
            if( m_Direction.enabled )
            {
                m_Direction.color = LevelSingleton.instance.m_POI.m_Colour;
            }
        }
        else
        {
            if( m_Point.enabled )
            {
                m_Point.color = Color.clear;
            }
            if( m_Direction.enabled )
            {
                m_Direction.color =  m_DefaultColour;
            }
        }

        if (LevelSingleton.instance.m_POI != null)
        {
            // WorldToScreenPoint gives pixel x and y, and a z that is positive only when the
            // target is in front of the camera.
            Vector3 object_pos = LevelSingleton.instance.m_POI.OffsetPosition();
            Vector3 world_object_position = Camera.main.WorldToScreenPoint(object_pos);

            const float BOUNDS_BORDER = 0.9f;
            // 1 - 0.1 * 0.5 gives 0.95; on a 1920 pixel wide screen checkX is 1824, so x must lie
            // between 96 and 1824 to count as on screen.
            float BOUNDS_SCALE = 1f - (1f - BOUNDS_BORDER) * 0.5f;
            float checkX = Screen.width * BOUNDS_SCALE;
            float checkY = Screen.height * BOUNDS_SCALE;
            if (world_object_position.z > 0 && world_object_position.x > Screen.width - checkX
                    && world_object_position.y > Screen.height - checkY
                    && world_object_position.x < checkX && world_object_position.y < checkY)
            {
                world_object_position.z = 0;
                world_object_position.x = Mathf.Clamp(world_object_position.x, Screen.width - checkX, checkX);
                world_object_position.y = Mathf.Clamp(world_object_position.y, Screen.height - checkY, checkY);
                transform.position = world_object_position;
                m_Direction.enabled = false;
            }
            else
            {
                // Distance from camera to target on the ground plane, using x and z only.
                Vector2 dir = new Vector3(object_pos.x - Camera.main.transform.position.x, object_pos.z - Camera.main.transform.position.z);
                const float MIN_DIRECTION_DISTANCE = 8f;
                const float MAX_DIRECTION_DISTANCE = 26;
                // t is 0 at 8 units or closer and 1 at 26 or farther; at 17 units t is 0.5 and the
                // arrow is scaled to 0.7.
                float t = Mathf.Clamp01((dir.magnitude - MIN_DIRECTION_DISTANCE) / (MAX_DIRECTION_DISTANCE - MIN_DIRECTION_DISTANCE));
                m_Direction.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 0.4f, t);

                if (world_object_position.z < 0)
                {
                    // For a target behind the camera the projected point is negated, which flips
                    // its x and y before the centring below.
                    world_object_position *= -1;
                }

                world_object_position.z = 0;
                Vector3 centre_of_screen = new Vector3(Screen.width, Screen.height, 0) * 0.5f;

                // Move the origin to the center of the screen
                world_object_position -= centre_of_screen;
                // Angle from the screen centre to the target; subtracting 90 degrees makes 0 point
                // up, and the pin below then lies along (-sin, cos) from the centre.
                float rotation = Mathf.Atan2(world_object_position.y, world_object_position.x);
                rotation -= Mathf.PI * 0.5f;

                float cos = Mathf.Cos(rotation);
                float sin = Mathf.Sin(rotation);

                float len_to_edge_x = 150;
                // How long is the ray to the top of the screen?
                world_object_position = centre_of_screen + new Vector3(sin * len_to_edge_x, cos * len_to_edge_x, 0);

                float tan = cos / sin;
                // The border is 90 percent of the half-screen; on 1920 by 1080 that gives (864,
                // 486).
                Vector3 absolute_edge = centre_of_screen * BOUNDS_BORDER;
                // The pin first goes to the top or bottom border on the ray. For a target up and
                // to the right at 45 degrees, rotation is -45 degrees, cos is 0.707 and tan is -1,
                // which gives (486, 486); 486 is below 864, so no side clamp applies.
                if (cos > 0)
                {
                    // How long is the ray to the side of the screen?
                    world_object_position = new Vector3(-absolute_edge.y / tan, absolute_edge.y, 0);
                }
                else
                {
                    // top
                    world_object_position = new Vector3(absolute_edge.y / tan, -absolute_edge.y, 0);
                }

                // Now clamp to width bounds
                if (world_object_position.x > absolute_edge.x)
                {
                    // If the top or bottom hit lies past a side border, the pin moves back along
                    // the same ray to that side border.
                    world_object_position = new Vector3(absolute_edge.x, -absolute_edge.x * tan, 0);
                }
                else if (world_object_position.x < -absolute_edge.x)
                {
                    world_object_position = new Vector3(-absolute_edge.x, absolute_edge.x * tan, 0);
                }

                world_object_position += centre_of_screen;

                transform.position = world_object_position;
                // The arrow takes the same angle as the pin direction, so 0 degrees points it up.
                Quaternion rot = Quaternion.Euler(0, 0, rotation * Mathf.Rad2Deg);
                m_Direction.enabled = true;
                m_Direction.rectTransform.rotation = rot;
            }
        }
    }

    /// <summary>
    /// Scales the point by the curve over m_AnimationTime seconds, one step per frame end, then
    /// resets the scale to 1; a zero or negative time skips the loop.
    /// </summary>
    IEnumerator CheckPointAnimation()
    {
        float delta_time = 0.0f;
        while (delta_time < m_AnimationTime)
        {
            float fraction = delta_time / m_AnimationTime;
            float scale = m_AnimationScale.Evaluate(fraction);
            m_Point.transform.localScale = Vector3.one * scale;
            delta_time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        m_Point.transform.localScale = Vector3.one;
    }
}

/*
 * Moves and aims the main camera each frame according to the mode held by the game canvas's
 * CameraMode. In static mode Update returns at once. Follow-player keeps a fixed offset from the
 * local player, mirrored by team, with a scroll-wheel height. Drive and follow-ball place the
 * camera behind the player along a yawed offset whose length and height grow with distance.
 * GetCurrentCameraTargetPosition supplies the look-at point, with Vector3.down meaning no target.
 * A positive m_Delay eases both position and look-at point toward their goals. Awake records the
 * starting pose and registers the camera with LevelSingleton, and Restore returns it to that pose.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public float m_Delay = 0.2f;
    public Vector3 m_Offset = Vector3.zero;
    private bool m_LeftPress = false;
    private bool m_RightPress = false;
    private bool m_UpPress = false;
    private bool m_DownPress = false;
    private Quaternion m_InitialRotation = Quaternion.identity;
    private Vector3 m_InitialPosition = Vector3.zero;
    private float m_StartingHeight;
    private float m_HeightOffset;
    public float m_MinimumHeight = 2.25f;
    public float m_MaximumHeight = 12.0f;
    private PlayerCharacter m_LastPlayerCharacter = null;
    private Protocol.eTeamName m_Team;
    /// <summary>
    /// Vector3.down is a marker for "no target yet"; every look-at step compares against it before
    /// aiming.
    /// </summary>
    private Vector3 m_CameraTargetPosition = Vector3.down;
    private Vector3 m_CachedLookAtTarget = Vector3.down;

    public void Restore()
    {
        transform.SetParent(null);
        transform.rotation = m_InitialRotation;
        transform.position = m_InitialPosition;
        // Resetting the cache makes the next smoothed frame aim straight at the target instead of
        // easing from an old point.
        m_CachedLookAtTarget = Vector3.down;
    }

    void Awake()
    {
        m_InitialRotation = transform.rotation;
        m_InitialPosition = transform.position;

        // Registering here lets the canvas call Restore when it shows the main menu.
        LevelSingleton.instance.m_GameCamera = this;
        m_StartingHeight = transform.position.y;
        m_HeightOffset = m_Offset.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Returning before any input or movement leaves the camera wherever it is, e.g. the pose
        // set by Restore.
        if (LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode == CameraMode.eCameraModes.STATIC)
        {
            return;
        }
        
        m_LeftPress = (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow));
        m_RightPress = (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow));
        m_UpPress = (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow));
        m_DownPress = (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow));


        Vector3 target = transform.position;
        PlayerCharacter player = LevelSingleton.instance.PlayerCharacter;
        if (player != m_LastPlayerCharacter)
        {
            // A different player character discards the zoom height chosen for the previous one.
            m_HeightOffset = m_Offset.y;
        }
        Protocol.Player p = PlayerManager.Get(LevelSingleton.instance.m_Network.LocalPlayerId);
        // With no local player record, the team from an earlier frame is kept.
        if (p != null)
        {
            m_Team = p.Team;
        }

        m_CameraTargetPosition = GetCurrentCameraTargetPosition();

        if (player != null)
        {
            m_LastPlayerCharacter = player;
            switch(LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode)
            {
                case CameraMode.eCameraModes.FOLLOW_PLAYER:
                    UpdateZoom();
                    target.x = player.transform.position.x + m_Offset.x;
                    target.y = m_HeightOffset;
                    // Blue adds m_Offset.z and any other team subtracts it, e.g. with z = -5 Blue
                    // sits 5 behind in z and Red 5 ahead.
                    target.z = player.transform.position.z +
                               (m_Team == Protocol.eTeamName.Blue ? m_Offset.z : -m_Offset.z);
                    break;
                
                case CameraMode.eCameraModes.DRIVE:
                    float currentXAngle = transform.rotation.eulerAngles.x;
                    float targetYAngle = player.transform.rotation.eulerAngles.y;
                    Vector3 drivingForwardTarget = transform.position + (player.transform.forward * 5.0f);
                    // The point is 5 along the player's forward from the camera, so its flat
                    // distance is at most 5; 5/20 - 0.5 is -0.25, so the clamp gives 0, putting
                    // the offset at m_Offset.z * 1.3 and the height at m_MinimumHeight + 0.25.
                    float distToDrivingForwardTarget = FlatDistance(drivingForwardTarget, transform.position);
                    // Maps flat distance to 0..1: 10 or less gives 0, 20 gives 0.5, 30 or more
                    // gives 1.
                    float clampedFloatingDistance = Mathf.Clamp01(distToDrivingForwardTarget / 20.0f - 0.5f);
                    Vector3 drivingPlayerOffset = new Vector3(m_Offset.x, 0, Mathf.Lerp(m_Offset.z * 1.3f, m_Offset.z * 3.5f, clampedFloatingDistance));
                    // Rotating by the player's yaw keeps the offset behind the player's heading.
                    Vector3 rotatedDrivingPlayerOffset = Quaternion.Euler(0, targetYAngle, 0) * drivingPlayerOffset;
                    target.x = player.transform.position.x;
                    target.y = m_HeightOffset;
                    // The height comes from this lerp, between 2.5 and 5.25 with the defaults, not
                    // from the zoom height.
                    target.y = Mathf.Lerp(m_MinimumHeight + 0.25f, m_MaximumHeight - 6.75f, clampedFloatingDistance);
                    target.z = player.transform.position.z;
                    
                    target += rotatedDrivingPlayerOffset;
                    break;
                
                case CameraMode.eCameraModes.FOLLOW_BALL:
                    float followBallCurrentXAngle = transform.rotation.eulerAngles.x;
                    // Yaw is the camera's own, so the offset follows the camera's current heading
                    // rather than the player's.
                    float followBallTargetYAngle = transform.rotation.eulerAngles.y;
                    float distToFollowBallTarget = FlatDistance(m_CameraTargetPosition, transform.position);
                    // Uses the camera's flat distance to the ball, e.g. 20 gives 0.5, a z
                    // multiplier of 2.4 and, with defaults, a height of 3.875.
                    float followBallClampedFloatingDistance = Mathf.Clamp01(distToFollowBallTarget / 20.0f - 0.5f);
                    Vector3 followBallPlayerOffset = new Vector3(m_Offset.x, 0, Mathf.Lerp(m_Offset.z * 1.3f, m_Offset.z * 3.5f, followBallClampedFloatingDistance));
                    Vector3 followBallRotatedPlayerOffset = Quaternion.Euler(0, followBallTargetYAngle, 0) * followBallPlayerOffset;
                    target.x = player.transform.position.x;
                    target.y = m_HeightOffset;
                    target.y = Mathf.Lerp(m_MinimumHeight + 0.25f, m_MaximumHeight - 6.75f, followBallClampedFloatingDistance);
                    target.z = player.transform.position.z;
                    
                    target += followBallRotatedPlayerOffset;
                    break;
            }
        }

        // A non-positive delay snaps both position and aim in the same frame.
        if (m_Delay <= 0.0f)
        {
            transform.position = target;
            if (m_CameraTargetPosition != Vector3.down)
            {
                transform.LookAt(m_CameraTargetPosition);
            }
        }
        else
        {
            // Fraction of the remaining gap covered this frame, e.g. 0.016 s / 0.2 = 0.08; the
            // clamp stops long frames from overshooting.
            float delta = Mathf.Clamp01(Time.deltaTime / m_Delay);
            transform.position = Vector3.Lerp(transform.position, target, delta);
            if (m_CachedLookAtTarget != Vector3.down)
            {
                // The look-at point is eased from the cached point too, so aim turns as smoothly
                // as the camera moves.
                Vector3 lerpLookAt = Vector3.Lerp(m_CachedLookAtTarget, m_CameraTargetPosition, delta);
                transform.LookAt(lerpLookAt);
                m_CachedLookAtTarget = lerpLookAt;
            }
            else
            {
                if (m_CameraTargetPosition != Vector3.down)
                {
                    transform.LookAt(m_CameraTargetPosition);
                }
                // The first smoothed frame aims directly and caches the target; if the target is
                // still Vector3.down, the next frame takes this branch again.
                m_CachedLookAtTarget = m_CameraTargetPosition;
            }
        }
    }

    /// <summary>
    /// Distance on the ground plane only, e.g. (0,5,0) to (3,0,4) gives 5.
    /// </summary>
    private float FlatDistance(Vector3 a, Vector3 b)
    {
        Vector3 xzOnlyA = new Vector3(a.x, 0, a.z);
        Vector3 xzOnlyB = new Vector3(b.x, 0, b.z);
        return Vector3.Distance(xzOnlyA, xzOnlyB);
    }

    /// <summary>
    /// Returns the point for the current mode; with no player or ball, in static mode, or for an
    /// unknown mode, it returns the previous value, which starts as Vector3.down.
    /// </summary>
    private Vector3 GetCurrentCameraTargetPosition()
    {
        switch(LevelSingleton.instance.GameCanvas.m_CameraMode.m_CurrentMode)
        {
            case CameraMode.eCameraModes.FOLLOW_PLAYER:
                PlayerCharacter player = LevelSingleton.instance.PlayerCharacter;
                if (player != null)
                {
                    return player.transform.position;
                }
                break;
            
            case CameraMode.eCameraModes.FOLLOW_BALL:
                BallEntityPlacement ballEntityPlacement = LevelSingleton.instance.BallEntityPlacement;
                if (ballEntityPlacement != null)
                {
                    return ballEntityPlacement.transform.position;
                }
                break;
            
            case CameraMode.eCameraModes.DRIVE:
                PlayerCharacter drivingPlayer = LevelSingleton.instance.PlayerCharacter;
                if (drivingPlayer != null)
                {
                    // Drive mode looks 5 units ahead of the player along their forward.
                    return drivingPlayer.transform.position + drivingPlayer.transform.forward * 5.0f;
                }
                break;
            
            case CameraMode.eCameraModes.STATIC:
                return m_CameraTargetPosition;
            
            default:
                Debug.Log("Unsupported camera mode");
                break;
        }
        return m_CameraTargetPosition;
    }

    private void UpdateZoom()
    {
        float zoom = Input.GetAxis("Mouse ScrollWheel") * 2.0f;
        if (zoom != 0)
        {
            m_HeightOffset += zoom;
            // The scroll axis is doubled, e.g. 0.1 adds 0.2, and the result is clamped to
            // [m_MinimumHeight, m_MaximumHeight]; the clamp runs only on frames with scroll input.
            m_HeightOffset = Mathf.Max(Mathf.Min(m_HeightOffset, m_MaximumHeight), m_MinimumHeight);
        }
    }
}

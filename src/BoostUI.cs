/*
 * Shows and simulates the local player's boost meter. PressBoost and StopPressBoost only send the
 * request over the network, and Boosting sets the flag that Update reads. Update drains power
 * while boosting and refills it otherwise, clamps it and shows it as the bar's fill. It does this
 * only in the Game state, and it deactivates the object when disconnected or without a player
 * entity. Enabling the object refills the power, and collecting a powerup refills it and plays a
 * scale pulse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class BoostUI : MonoBehaviour
{
    public Image m_BoostBar;
    private bool m_Boosting = false;

    public float m_DrainRate = 50.0f;
    public float m_ReplenishmentRate = 10.0f;
    public float m_BoostPower = 100.0f;
    public float m_MinimumBoostPower = 10.0f;
    public Text m_Label;
    public float m_MaxBoostPower = 100f;
    public GameObject m_BoostTouchArea;
    public AnimationCurve m_CollectCurve;

    public void PressBoost()
    {
        LevelSingleton.instance.m_Network.SendBoost(true);
    }

    public void StopPressBoost()
    {
        LevelSingleton.instance.m_Network.SendBoost(false);
    }

    public void Boosting(bool on)
    {
        m_Boosting = on;
    }

    public void Setup()
    {
        // Switching the object off first makes sure OnEnable runs again, resetting power, label
        // and touch area even when it was already active.
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    #region MonoBehaviour, Awake, Start, Update

    void OnEnable()
    {
        m_BoostPower = m_MaxBoostPower;
        m_Label.text = "Press To Boost";
        m_BoostTouchArea.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Latches true once a boost starts, so draining continues below 10 power until power reaches
    /// zero or the boosting flag drops.
    /// </summary>
    public bool m_ActuallyBoosting;

    public void CollectBoostPowerup()
    {
        UpdateBoostPower(m_MaxBoostPower);

        // Stopping running coroutines restarts the pulse from the beginning if a powerup is
        // collected while the pulse is still playing.
        StopAllCoroutines();
         StartCoroutine(AnimatePowerupCollection());
    }

    IEnumerator AnimatePowerupCollection()
    {
        const float animation_time = 0.85f;
        float delta_time = 0.0f;
        while (delta_time < animation_time)
        {
            float fraction = delta_time / animation_time;
            float scale = m_CollectCurve.Evaluate(fraction);
            transform.localScale = Vector3.one * scale;
            delta_time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        transform.localScale = Vector3.one;
    }

    public void UpdateBoostPower(float to)
    {
        m_BoostPower = to;
    }

    void Update()
    {
        PlayerCharacter pc = LevelSingleton.instance.PlayerCharacter;
        if (!LevelSingleton.instance.m_Network.m_Connected || pc == null || pc.m_Entity == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else if (LevelSingleton.instance.GameState != Protocol.eGameState.Game)
        {
            return;
        }

        if (m_Boosting)
        {
            // A boost only starts when there is more than 10 power.
            if (!m_ActuallyBoosting && m_BoostPower > 10.0f)
            {
                m_ActuallyBoosting = true;
            }

            if (m_ActuallyBoosting)
            {
                m_BoostPower -= Time.deltaTime * m_DrainRate;
            }

            // Running dry clears both flags, so refilling begins in this same frame and continues
            // until Boosting(true) is called again.
            if (m_BoostPower <= 0.0f)
            {
                m_ActuallyBoosting = false;
                m_Boosting = false;
            }
        }
        else
        {
            m_ActuallyBoosting = false;
        }

        if (!m_Boosting)
        {
            m_BoostPower += Time.deltaTime * m_ReplenishmentRate;
        }

        m_BoostPower = Mathf.Clamp(m_BoostPower, 0, m_MaxBoostPower);
        // At the defaults, a full bar of 100 drains in 2 seconds at 50 per second and refills from
        // empty in 10 seconds at 10 per second.
        m_BoostBar.fillAmount = m_BoostPower / m_MaxBoostPower;
    }
}

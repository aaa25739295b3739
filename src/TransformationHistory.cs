/*
 * Keeps a short, time-ordered history of 2D position and rotation samples and rebuilds a pose for
 * a requested time. Init must run before Write, because it sets the sample spacing and the
 * four-sample cap. Read interpolates between stored samples, and ReadLatest returns the newest
 * sample with an estimated velocity.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct TransformationHistoryCell
{
    public float m_Time;
    public Vector2 m_Position;
    public float m_Rotation;

    public TransformationHistoryCell(float time, Vector2 position, float rotation)
    {
        m_Time = time;
        m_Position = position;
        m_Rotation = rotation;
    }
}

public class TransformationHistory
{
    public enum ReadResult { READ_OLDEST, VALUES_UNCHANGED, NO_DATA, INTERPOLATED }

    /// <summary>
    /// The head holds the oldest sample and the tail the newest; Write only appends at the tail, at
    /// least m_WriteInterval after the previous sample.
    /// </summary>
    protected Queue<TransformationHistoryCell> m_History = new Queue<TransformationHistoryCell>();

    protected int m_MaxHistoryLength;
    protected float m_WriteInterval;

    private bool HasHistory()
    {
        return m_History.Count > 0;
    }

    private int GetCapacity()
    {
        return (m_History.Count / m_MaxHistoryLength);
    }

    public void Init( float max_write_interval, float max_history_time )
    {
        m_WriteInterval = max_write_interval;
        m_MaxHistoryLength = 4;
    }

    public void Clear()
    {
        m_History.Clear();
    }

    public ReadResult ReadLatest(ref Vector2 position, ref float rotation, ref Vector2 velocity, ref float time)
    {
        if (m_History.Count == 0)
        {
            return ReadResult.NO_DATA;
        }

        TransformationHistoryCell entry = m_History.ElementAt(m_History.Count - 1);

		if (m_History.Count > 1) {
            // Finite difference of the two newest samples: (0,0) at t=1 and (2,0) at t=1.5 give
            // (2,0)/0.5 = (4,0).
            velocity = (m_History.ElementAt(m_History.Count - 1).m_Position - m_History.ElementAt(m_History.Count - 2).m_Position) / (m_History.ElementAt(m_History.Count - 1).m_Time - m_History.ElementAt(m_History.Count - 2).m_Time);
		}
		else{
            velocity = Vector2.zero;
		}

        position = entry.m_Position;
        rotation = entry.m_Rotation;
        time = entry.m_Time;

        return ReadResult.INTERPOLATED;
    }

    public ReadResult Read(ref Vector2 position, ref float rotation, float when, float curTime)
    {
        int count = m_History.Count;
        if (count == 0)
        {
            return ReadResult.NO_DATA;
        }

        // Walks from newest to oldest and stops at the latest sample taken at or before when.
        for (int i = count - 1; i >= 0; i--)
        {
            TransformationHistoryCell entry = m_History.ElementAt(i);
            if (when >= entry.m_Time)
            {
                if (i == count - 1)
                {
                    // With no newer sample, the caller's incoming position and rotation stand for
                    // the state at curTime and are the blend target. If curTime is not after the
                    // sample, the ref values come back as passed, which also avoids dividing by a
                    // zero or negative span.
                    if (curTime <= entry.m_Time)
                    {
                        return ReadResult.VALUES_UNCHANGED;
                    }

                    float deltaTime = (curTime - entry.m_Time);
                    float interpFactor = ((when - entry.m_Time) / deltaTime);
                    position = entry.m_Position + ((position - entry.m_Position) * interpFactor);
                    rotation = entry.m_Rotation + ((rotation - entry.m_Rotation) * interpFactor);
                }
                else
                {
                    // prev is the next newer sample, so the pair brackets when: samples (0,0) at
                    // t=1 and (10,0) at t=2 with when=1.25 give factor 0.25 and position (2.5,0).
                    TransformationHistoryCell prev = m_History.ElementAt(i + 1);

                    float deltaTime = (prev.m_Time - entry.m_Time);
                    float interpFactor = ((when - entry.m_Time) / deltaTime);
                    position = entry.m_Position + ((prev.m_Position - entry.m_Position) * interpFactor);
                    rotation = entry.m_Rotation + ((prev.m_Rotation - entry.m_Rotation) * interpFactor);
                }

                return ReadResult.INTERPOLATED;
            }
        }

        // when is earlier than every sample, so the oldest one is returned without extrapolation.
        TransformationHistoryCell oldest = m_History.Peek();
        position = oldest.m_Position;
        rotation = oldest.m_Rotation;

		return ReadResult.READ_OLDEST;
    }

    public void Write(Vector2 position, float rotation, float cur_time_ms, bool ignore_max_write_interval)
    {
        if (m_History.Count == 0)
        {
            m_History.Enqueue(new TransformationHistoryCell(cur_time_ms, position, rotation));
        }
        else
        {
            TransformationHistoryCell last = m_History.Last();
            // Throttles writes: with interval 0.1 and the last sample at 1.0, a write at 1.05 is
            // dropped and one at 1.1 is kept, and the oldest sample is then removed if the cap is
            // exceeded.
            if (cur_time_ms - last.m_Time >= m_WriteInterval)
            {
                m_History.Enqueue(new TransformationHistoryCell(cur_time_ms, position, rotation));
                if (m_History.Count > m_MaxHistoryLength)
                {
                    m_History.Dequeue();
                }
            }
        }
    }
}

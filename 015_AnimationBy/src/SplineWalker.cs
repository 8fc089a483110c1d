/*
 * Moves the object along a spline over a set duration, optionally facing along the curve.
 * Initialize starts the walk. Update advances progress from 0 to 1 and, on reaching 1, resets the
 * walker to the spline start and raises OnWalkingFinished.
 */
using System;
using UnityEngine;

public class SplineWalker : MonoBehaviour
{
    public event Action OnWalkingFinished;
    
    [SerializeField] private BezierSpline m_spline;
    [SerializeField] private bool m_lookForward;
    
    private float m_progress;
    private float m_duration;
    private bool m_goingForward = true;
    public bool IsWalking { get; set; }

    public float Progress => m_progress;
    
    public void Initialize(float duration)
    {
        IsWalking = true;
        m_duration = duration;
    }

    public void DeInitialize()
    {
        IsWalking = false;
        m_progress = 0;
        SetPosition();
    }

    private void Update()
    {
        if (!IsWalking)
            return;

        // Progress rises by the frame time over the duration, so a 2-second walk at 60 fps adds
        // about 0.0083 per frame. A zero duration gives infinity and ends the walk on the first
        // frame.
        m_progress += Time.deltaTime / m_duration;
        SetPosition();
        
        if (m_progress >= 1f)
        {
            m_progress = 0;
            DeInitialize();
            OnWalkingFinished?.Invoke();
        }
    }

    public Vector3 GetPosition()
    {
        // While walking, the curve parameter is the progress, or 1 − progress when going backward.
        // When idle, the walker sits at the start end of its direction.
        return m_spline.GetPoint(IsWalking ? m_goingForward ? m_progress : 1 - m_progress : m_goingForward ? 0f : 1f);
    }
    private void SetPosition()
    {
        Vector3 position = GetPosition();
        transform.position = position;
        if (m_lookForward)
        {
            transform.LookAt(position + m_spline.GetDirection(IsWalking ? m_goingForward ? m_progress : 1 - m_progress : m_goingForward ? 0f : 1f));
        }
    }
}

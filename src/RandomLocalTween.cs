/*
 * Moves the object endlessly between the points in m_Positions. Each finished TweenLocalPosition
 * calls StartMoving again, which picks a random point different from the last one and sets the
 * duration from the vertical distance. StopAnimation lets the current leg finish and starts no
 * further legs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomLocalTween : MonoBehaviour
{
    private int m_LastIndex = 0;
    public List<Vector3> m_Positions;
    private TweenLocalPosition m_Tween;

    private void Start()
    {
        m_Tween = GetComponent<TweenLocalPosition>();
        StartMoving();
    }

    private void StartMoving()
    {
        m_Tween.from = transform.localPosition;
        m_Tween.to = GetPosition();
        m_Tween.duration = GetDuration(m_Tween.to);
        m_Tween.onFinished = StartMoving;
        // Reset rewinds the tween so that enabling it plays the new leg from its start.
        m_Tween.Reset();
        m_Tween.enabled = true;
    }

    private Vector3 GetPosition()
    {
        int i = Random.Range(0, m_Positions.Count);
        // With two or more points, rerolls until the index differs from the previous one, so two
        // legs in a row never target the same point. m_LastIndex starts at 0, so the first pick is
        // then never index 0.
        while (i == m_LastIndex && m_Positions.Count > 1)
        {
            i = Random.Range(0, m_Positions.Count);
        }
        m_LastIndex = i;
        return m_Positions[i];
    }

    private float GetDuration(Vector3 pos)
    {
        // Takes one second per 100 local units of vertical travel and ignores horizontal distance.
        // Example: moving from y 50 to y 250 takes 2 s.
        return Mathf.Abs(pos.y - transform.localPosition.y) / 100f;
    }

    public void StopAnimation()
    {
        m_Tween.onFinished = null;
    }
}

/*
 * Basketball hoop. When a GravityObject narrower than 0.6 units enters the trigger, it registers
 * an Up event keyed to this hoop. Releasing the ball there turns gravity off and runs a position
 * tween with the Target point over animDur seconds. When the tween ends, it plays sounds, turns
 * gravity back on and restarts the net and basket scale tweens. Leaving the trigger removes the
 * event.
 */
using UnityEngine;

public class BacketBall : MonoBehaviour
{
    public float animDur = 0.4f;

    private GravityObject m_TargetBall;
    private Transform m_Target;
    private TweenScale m_Net;
    private TweenScale m_Basket;

    void Start()
    {
        m_Target = transform.Find("Target");
        m_Net = transform.Find("Basketball2/BasketballNet").GetComponent<TweenScale>();
        m_Basket = transform.Find("Basketball2").GetComponent<TweenScale>();
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        GravityObject go = c.GetComponent<GravityObject>();

        if (go == null) return;
        if (!CanFitInBasketBall(go)) return;

        // Only the latest qualifying ball is tracked.
        m_TargetBall = go;
        go.AddEvent(ActionType.Up, gameObject, delegate ()
        {
            go.EnableGravity(false);
            TweenPosition.Begin(go.gameObject, animDur, m_Target.position, go.transform.position, delegate ()
            {
                App._Instance.m_Sounds.PlayOneShot(SoundType.BallIn);
                go.EnableGravity(true);
                App._Instance.m_Sounds.PlayOneShot(SoundType.Ball3, 0.15f);
                go.ApplyGravity(true);
                m_Net.Reset();
                m_Net.enabled = true;
                m_Basket.Reset();
                m_Basket.enabled = true;
            }, UITweener.Method.EaseIn);
        }, 1f);
    }

    bool CanFitInBasketBall(GravityObject g)
    {
        float width;

        // Width is twice the sprite bounds' x extent, read from the object's own renderer or else
        // a child's.
        if (g.GetComponent<SpriteRenderer>())
        {
            width = (g.GetComponent<SpriteRenderer>().bounds.extents.x * 2f);
        }
        else
        {
            width = (g.GetComponentInChildren<SpriteRenderer>().bounds.extents.x * 2f);
        }

        if (width < 0.6f) return true;

        return false;
    }

    void OnTriggerExit2D(Collider2D c)
    {
        // Only the tracked ball's exit removes the event; other colliders leaving are ignored.
        if (m_TargetBall == null || c.GetComponent<GravityObject>() != m_TargetBall) return;
        m_TargetBall.RemoveEvent(ActionType.Up, gameObject);
    }
}

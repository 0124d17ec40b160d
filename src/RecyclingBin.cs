/*
 * Takes in recyclable GravityObjects dropped inside its trigger. Entering registers an Up handler
 * on the item and leaving removes it, so only a release while the item overlaps the bin counts. On
 * release, gravity is turned off and the item shrinks to 0.6 scale while moving to the
 * MovePosition child for 0.4 s. Then the bin's animation and sound play, and the item shrinks to
 * 0.1 while moving to MovePosition2, after which it is destroyed.
 */
using UnityEngine;
public class RecyclingBin : InteractableObject
{
    private Transform m_InMashinePosition;
    private Transform m_PreInMashinePosition;

    protected override void Start()
    {
        base.Start();
        m_InMashinePosition = transform.Find("MovePosition2");
        m_PreInMashinePosition = transform.Find("MovePosition");
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        GravityObject go = c.GetComponent<GravityObject>();
        if (go == null)
        {
            return;
        }
        if (!go.m_CanRecycle)
        {
            return;
        }
        go.AddEvent(ActionType.Up, gameObject, delegate
        {
            // Gravity is turned off so the item does not fall while it is being tweened.
            go.EnableGravity(false);
            PreMoveToMashine(go.gameObject);
        }, 1f);
    }

    private void OnTriggerExit2D(Collider2D c)
    {
        GravityObject go = c.GetComponent<GravityObject>();
        if (go == null)
        {
            return;
        }
        // Removes the handler from any GravityObject, including one that never got a handler
        // because it was not recyclable.
        go.RemoveEvent(ActionType.Up, gameObject);
    }

    private void PreMoveToMashine(GameObject g)
    {
        UITweener.OnFinished toMash = delegate
        {
            MoveToMashine(g);
        };

        TweenScale.Begin(g, 0.4f, Vector3.one * 0.6f);
        // The second stage starts only from this tween's finish callback.
        TweenPosition.Begin(g, 0.4f, m_PreInMashinePosition.position, g.transform.position, toMash, UITweener.Method.EaseInOut);
    }

    private void MoveToMashine(GameObject g)
    {
        // The child animation and the bin's own scale tween play only if they exist; Stop before
        // Play restarts the animation even if it is mid-play.
        if (transform.Find("RecyclingBin"))
        {
            transform.Find("RecyclingBin").GetComponent<Animation>().Stop();
            transform.Find("RecyclingBin").GetComponent<Animation>().Play();
        }
        if (GetComponent<TweenScale>())
        {
            GetComponent<TweenScale>().Reset();
            GetComponent<TweenScale>().enabled = true;
        }

        App._Instance.m_Sounds.PlayOneShot(SoundType.RecycleBin);

        UITweener.OnFinished destroy = delegate
        {
            Destroy(g);
        };

        // Copies the inner point's Z first, so the item takes that depth at once instead of during
        // the tween.
        g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, m_InMashinePosition.position.z);

        TweenScale.Begin(g, 0.4f, Vector3.one * 0.1f);
        TweenPosition.Begin(g, 0.4f, m_InMashinePosition.position, g.transform.position, destroy, UITweener.Method.EaseInOut);
    }
}

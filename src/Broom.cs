/*
 * Draggable broom. While it is held, its looping audio volume follows the drag speed. Each trigger
 * entry into an object named "Fallen" lowers that object's sprite alpha by 0.2 and destroys it
 * once alpha reaches zero, after about five sweeps from full alpha.
 */
using UnityEngine;

public class Broom : InteractableObject
{
    private float m_Volume;
    private Vector3 m_LastPosition;
    private AudioSource m_AudioSource;

    protected override void Start()
    {
        base.Start();
        m_AudioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.transform.name == "Fallen")
        {
            Color col = c.GetComponent<SpriteRenderer>().color;
            col.a -= 0.2f;

            if (col.a <= 0f)
            {
                Destroy(c.gameObject);
            }
            else
            {
                c.GetComponent<SpriteRenderer>().color = col;
            }
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);

        // Speed is the position change since the last ActionStay divided by the frame time.
        Vector3 speed = (transform.position - m_LastPosition) / Time.deltaTime;
        // The target volume is speed/10, capped at 1, and m_Volume moves halfway to it each call.
        // Example: at speed 20 the target is 1, so the volume goes 0, 0.5, 0.75.
        m_Volume += ((Mathf.Min(speed.magnitude / 10f, 1f)) - m_Volume) * 0.5f;
        m_AudioSource.volume = m_Volume;
        m_LastPosition = transform.position;
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        GetComponent<AudioSource>().Play();
        base.ActionDown(mousePosition);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        GetComponent<AudioSource>().Stop();
        base.ActionUp(mousePosition);
    }
}

/*
 * Sets the render queue on the material of every renderer under this object each time it is
 * enabled, and offers the same for any renderer array.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    public int queue = 2002;

    protected void OnEnable()
    {
        var renderers = GetComponentsInChildren<Renderer>();

        foreach (var r in renderers)
        {
            // Renderer.material gives each renderer its own material instance, so other users of
            // the shared material keep their queue.
            r.material.renderQueue = queue;
        }
    }

    public static void SetQueue(Renderer[] r, int queue)
    {
        foreach (var rend in r)
        {
            rend.material.renderQueue = queue;
        }
    }
}

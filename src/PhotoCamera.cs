/*
 * Takes a photo on click. Camera2's position and scale tweens replay, and particles show from 0.6
 * to 1.6 seconds. When the position tween finishes, the render texture is copied into a new
 * texture on an activated copy of PhotoReference. The copy hangs under Camera2 until first
 * pressed, then moves under the current floor object.
 */
using UnityEngine;
using System.Collections;

public class PhotoCamera : InteractableObject
{
    public RenderTexture m_RenderPhoto;
    GameObject m_PhotoReference;
    GameObject m_Particle;
    protected override void Start()
    {
        m_Particle = transform.Find("Particle System").gameObject;
        m_PhotoReference = transform.Find("PhotoReference").gameObject;
        base.Start();
    }

    public override void ActionClick(Vector3 mousePosition)
    {
        base.ActionClick(mousePosition);
        AnimateToPhoto();
    }

    void AnimateToPhoto()
    {
        App._Instance.m_Sounds.PlayOneShot(SoundType.PhotoBlitz);
        TweenLocalPosition target = transform.Find("Camera2").GetComponent<TweenLocalPosition>();
        target.onFinished = delegate() {
            CreatePhoto();
        };
        target.Reset();
        target.Play(true);
        StartCoroutine(EnableParticles());

        TweenScale ts = transform.Find("Camera2").GetComponent<TweenScale>();
        ts.Reset();
        ts.Play(true);
    }

    IEnumerator EnableParticles()
    {
        yield return new WaitForSeconds(0.6f);
        m_Particle.SetActive(true);
        yield return new WaitForSeconds(1f);
        m_Particle.SetActive(false);
    }

    void CreatePhoto()
    {
        Texture2D _tex = new Texture2D(m_RenderPhoto.width, m_RenderPhoto.height);
        // ReadPixels reads from the active RenderTexture, so it is set first and reset to null
        // afterward.
        RenderTexture.active = m_RenderPhoto;
        _tex.mipMapBias = -0.5f;
        _tex.ReadPixels(new Rect(0, 0, m_RenderPhoto.width, m_RenderPhoto.height), 0, 0);
        _tex.Apply();
        RenderTexture.active = null;

        GameObject g = Instantiate(m_PhotoReference, m_PhotoReference.transform.position , Quaternion.identity);
        g.transform.Find("Photo").GetComponent<Renderer>().material.mainTexture = _tex;
        g.SetActive(true);
        g.transform.SetParent(transform.Find("Camera2"));
        // On press the photo is reparented under the current floor's object, leaving Camera2's
        // hierarchy.
        g.GetComponent<GravityObject>().AddEvent(ActionType.Down, gameObject, delegate() {
            int floor = App._Instance.m_Camera.m_CurrentFloor;
            g.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[floor].transform);
        }, 1);

        BlitzEffect.m_Instance.Blitz();

    }

}

/*
 * Runs a promo banner: the close button re-enables camera movement, the image opens m_AppUrl only
 * after the KidLock parental gate grants access, and a coroutine slides the banner images every 5
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdBanner : MonoBehaviour {

	public TweenAnchorPosition[] m_Tweens;
	private int m_TweenIndex;
	public string m_AppUrl;
    public string m_AppUrl_BougthUser;

    private void Start()
    {
        transform.Find("Button").GetComponent<Button>().onClick.AddListener(()=> 
        {
            App._Instance.m_Camera.m_EnabledMovement = true;
        });

        transform.Find("Image").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The grant delegate is registered before InitLock, so that the lock can call it when
            // access is granted.
            KidLock._Instance.SetAccessGrantedDelegate(()=> 
            {
                Application.OpenURL(m_AppUrl);
            });
            KidLock._Instance.InitLock();
        });

        StartCoroutine(TweenImages());
    }

    IEnumerator TweenImages()
	{
		while (true) {
            // Each cycle slides the current image from 0 out to -1301 on x while the next one
            // slides in from 1301 to 0.
            m_Tweens[m_TweenIndex].from = Vector3.zero;
            m_Tweens[m_TweenIndex].to = new Vector3(-1301, 0, 0);
            m_Tweens[m_TweenIndex].Reset();
            m_Tweens[m_TweenIndex].Play(true);
            // The modulo wraps the index: with 3 tweens the pairs go 0→1, 1→2, 2→0.
            m_TweenIndex = (m_TweenIndex + 1) % m_Tweens.Length;
            m_Tweens[m_TweenIndex].from = new Vector3(1301, 0, 0);
            m_Tweens[m_TweenIndex].to = Vector3.zero;
			m_Tweens[m_TweenIndex].Reset();
			m_Tweens[m_TweenIndex].Play(true);
			yield return new WaitForSeconds(5);
		}
	}

}

/*
 * A screen fader that tints a child image from black to clear and back. Start registers the
 * singleton and fades in once the first frame ends.
 */
using UnityEngine;
using System.Collections;

public class Fader : MonoBehaviour
{
	#region Singleton
	/// <summary>
	/// This is only set when Start runs, so it is null before then.
	/// </summary>
	public static Fader _Instance;
	#endregion

	private TweenTextColor m_Tween;

	// Use this for initialization
	private IEnumerator Start()
	{
		_Instance = this;
		m_Tween = transform.Find("Image").GetComponent<TweenTextColor>();
		// The fade-in waits until the end of the first frame.
		yield return new WaitForEndOfFrame();
		FadeToAlpha(null);
	}

	public void FadeToBlack(UITweener.OnFinished del)
	{
		m_Tween.from = new Color(0, 0, 0, 0);
		m_Tween.to = new Color(0, 0, 0, 1);
		// Each call replaces onFinished, so only the most recent callback runs.
		m_Tween.onFinished = del;
		m_Tween.Reset();
		m_Tween.Play(true);
	}

	public void FadeToAlpha(UITweener.OnFinished del)
	{
		m_Tween.from = new Color(0, 0, 0, 1);
		m_Tween.to = new Color(0, 0, 0, 0);
		m_Tween.onFinished = del;
		m_Tween.Reset();
		m_Tween.Play(true);
	}
}

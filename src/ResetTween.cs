/*
 * Rewinds every UITweener on this object when it is disabled and re-enables each one, so they play
 * again on the next activation.
 */
using UnityEngine;

//Reset tweens after world menu 
public class ResetTween : MonoBehaviour
{
	void OnDisable()
	{
		UITweener[] tweens = GetComponents<UITweener>();

		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].Reset();
			tweens[i].enabled = true;
		}
	}
}

/*
 * Sets a character's face when this draggable object enters the character's hat trigger. It can
 * also close the character's eyes until the object leaves.
 */
using UnityEngine;

public class EmotionOnTrigger : MonoBehaviour
{
	public bool m_CloseEyes;
	public ExpressionType m_Emotion;

	private void OnTriggerEnter2D(Collider2D c)
	{
		// Only the enter check is gated by m_IsDraggable. The exit handler always reopens the
		// eyes.
		if (!GetComponent<MovingObject>().m_IsDraggable)
		{
			return;
		}
		HatTrigger hat = c.GetComponent<HatTrigger>();
		if (hat != null)
		{
			// A sound the character is already playing is not interrupted by the new expression.
			if (!hat.m_Parent.IsPlayingSound())
				hat.m_Parent.PlayFacialExpressionFast(m_Emotion);
			if (m_CloseEyes)
			{
				// The eyes Animator's "Close" bool is found through a fixed rig path.
				hat.m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", true);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		HatTrigger hat = c.GetComponent<HatTrigger>();
		if (hat != null)
		{
			if (m_CloseEyes)
			{
				hat.m_Parent.transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", false);
			}
		}
	}
}

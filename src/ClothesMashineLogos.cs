/*
 * Cycles through its child logo objects like a carousel. SwitchLogo slides the current logo out
 * sideways, steps the index with wraparound, scrolls the sibling Shirts texture and slides the
 * next logo in from the opposite side. m_Index is the selection that other components read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClothesMashineLogos : MonoBehaviour
{
	private void Start()
	{
		this.m_Logos = (from x in base.transform.Cast<Transform>()
		select x.gameObject).ToList<GameObject>();
		this.m_Shirts = base.transform.parent.Find("Shirts");
	}

	public void SwitchLogo(int step)
	{
		// Captured so that the completion callback hides the outgoing logo even after m_Index has
		// moved on.
		int previousIndex = this.m_Index;
		Vector3 target = this.m_Logos[this.m_Index].transform.position + new Vector3(0.85f * step, 0f, 0f);
		Vector3 start = this.m_Logos[this.m_Index].transform.parent.position;
		TweenPosition.Begin(this.m_Logos[this.m_Index], 0f, 0.14f, target, start, delegate()
		{
			this.m_Logos[previousIndex].SetActive(false);
		}, UITweener.Method.Linear);
		// Adding the count before the modulo keeps the index non-negative. With 5 logos, index 0
		// and step -1 give (5 - 1) % 5 = 4.
		if (this.m_Index + step < 0)
		{
			this.m_Index += this.m_Logos.Count;
		}
		this.m_Index = (this.m_Index + step) % this.m_Logos.Count;
		TweenUVOffset.Begin(this.m_Shirts.gameObject, 0.28f, (step <= 0) ? 1 : -1, 0f);
		target = this.m_Logos[this.m_Index].transform.parent.position;
		start = this.m_Logos[this.m_Index].transform.parent.position + new Vector3(-0.85f * step, 0f, 0f);
		this.m_Logos[this.m_Index].SetActive(true);
		this.m_Logos[this.m_Index].transform.position = start;
		TweenPosition.Begin(this.m_Logos[this.m_Index], 0.14f, 0.14f, target, start, null, UITweener.Method.Linear);
	}

	public int GetIndex()
	{
		return this.m_Index;
	}

	public int m_Index;

	private Transform m_Shirts;

	private List<GameObject> m_Logos = new List<GameObject>();
}

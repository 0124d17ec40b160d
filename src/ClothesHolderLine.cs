using System.Collections.Generic;
using UnityEngine;

public class ClothesHolderLine : MonoBehaviour
{
	private void Start()
	{
		for (int i = 0; i < this.m_Holders.Count; i++)
		{
			this.m_Holders[i].m_Parent = this;
			float pointFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[i].transform.position);
			this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[i].transform, pointFactor, i);
		}
		this.m_Audio = base.GetComponent<AudioSource>();
	}

	public void CalcOtherClothes()
	{
		if (this.m_CurrentlyDragging == null)
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < this.m_Holders.Count; i++)
		{
			if (this.m_CurrentlyDragging == this.m_Holders[i])
			{
				num = i;
				break;
			}
		}
		float pointFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[num].transform.position);
		this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_CurrentlyDragging.transform, pointFactor, num);
		for (int j = num; j > 0; j--)
		{
			float pointFactor2 = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j].transform.position);
			float pointFactor3 = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j - 1].transform.position);
			if (pointFactor2 + 0.05f >= pointFactor3)
			{
				this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j - 1].transform, pointFactor2 + 0.05f, j - 1);
			}
		}
		for (int k = num; k < this.m_Holders.Count - 1; k++)
		{
			float pointFactor4 = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k].transform.position);
			float pointFactor5 = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k + 1].transform.position);
			if (pointFactor4 - 0.05f <= pointFactor5)
			{
				this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k + 1].transform, pointFactor4 - 0.05f, k + 1);
			}
		}
	}

	public void SoundVolume(float deltaMagnitude)
	{
		if (this.m_Audio == null)
		{
			return;
		}
		this.m_Audio.volume = Mathf.MoveTowards(this.m_Audio.volume, deltaMagnitude, Time.deltaTime * 7f);
	}

	private float GetPointFactor(Vector3 A, Vector3 B, Vector3 P)
	{
		Vector3 vector = P - A;
		Vector3 vector2 = B - A;
		float num = vector2.x * vector2.x + vector2.y * vector2.y;
		float num2 = vector.x * vector2.x + vector.y * vector2.y;
		float num3 = num2 / num;
		return Mathf.Clamp(num3, 0f, 1f);
	}

	private void SetPointFactor(Vector3 A, Vector3 B, Transform P, float factor, int i)
	{
		Vector3 vector = B - A;
		factor = Mathf.Clamp(factor, 0f, 1f);
		factor = Mathf.Clamp(factor, 0.05f * (float)(this.m_Holders.Count - i), 1f - 0.05f * (float)i);
		P.position = A + vector * factor;
	}

	private void OnDrawGizmos()
	{
		if (this.m_HolderEnd == null || this.m_HolderStart == null)
		{
			return;
		}
		Gizmos.DrawLine(this.m_HolderStart.position, this.m_HolderEnd.position);
	}

	public List<ClothesSnapperHolder> m_Holders = new List<ClothesSnapperHolder>();

	public ClothesSnapperHolder m_CurrentlyDragging;

	public Transform m_HolderStart;

	public Transform m_HolderEnd;

	public AudioSource m_Audio;
}

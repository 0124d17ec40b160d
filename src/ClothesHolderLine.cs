/*
 * Keeps a row of clothes holders on the straight line between two transforms, measuring each
 * holder as a 0 to 1 factor of its projection onto that line. Start links each holder back here
 * and snaps it onto the line. While m_CurrentlyDragging is set, CalcOtherClothes snaps the dragged
 * holder and pushes its neighbours so that adjacent holders stay at least 0.05 apart. Lower
 * indices sit further toward m_HolderEnd. SoundVolume eases the AudioSource volume toward a given
 * value.
 */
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
		// This stays 0 when the dragged holder is not in the list.
		int draggingIndex = 0;
		for (int i = 0; i < this.m_Holders.Count; i++)
		{
			if (this.m_CurrentlyDragging == this.m_Holders[i])
			{
				draggingIndex = i;
				break;
			}
		}
		float pointFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[draggingIndex].transform.position);
		this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_CurrentlyDragging.transform, pointFactor, draggingIndex);
		// Walks toward index 0. Each lower-index holder must sit at least 0.05 further along the
		// line than the holder after it, so the dragged holder pushes them ahead of it.
		for (int j = draggingIndex; j > 0; j--)
		{
			float holderFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j].transform.position);
			float neighbourFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j - 1].transform.position);
			if (holderFactor + 0.05f >= neighbourFactor)
			{
				this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[j - 1].transform, holderFactor + 0.05f, j - 1);
			}
		}
		// Walks toward the last index, pushing each higher-index holder to at least 0.05 below the
		// holder before it.
		for (int k = draggingIndex; k < this.m_Holders.Count - 1; k++)
		{
			float holderFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k].transform.position);
			float neighbourFactor = this.GetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k + 1].transform.position);
			if (holderFactor - 0.05f <= neighbourFactor)
			{
				this.SetPointFactor(this.m_HolderStart.position, this.m_HolderEnd.position, this.m_Holders[k + 1].transform, holderFactor - 0.05f, k + 1);
			}
		}
	}

	public void SoundVolume(float deltaMagnitude)
	{
		if (this.m_Audio == null)
		{
			return;
		}
		// Volume changes by at most 7 per second; at 60 fps it moves about 0.117 per frame.
		this.m_Audio.volume = Mathf.MoveTowards(this.m_Audio.volume, deltaMagnitude, Time.deltaTime * 7f);
	}

	/// <summary>
	/// Projects P onto the line AB using only x and y and returns the clamped fraction. For
	/// example, A=(0,0), B=(2,0) and P=(1,5) give 2/4 = 0.5.
	/// </summary>
	private float GetPointFactor(Vector3 A, Vector3 B, Vector3 P)
	{
		Vector3 toPoint = P - A;
		Vector3 line = B - A;
		float lineLengthSquared = line.x * line.x + line.y * line.y;
		float projection = toPoint.x * line.x + toPoint.y * line.y;
		return Mathf.Clamp(projection / lineLengthSquared, 0f, 1f);
	}

	private void SetPointFactor(Vector3 A, Vector3 B, Transform P, float factor, int i)
	{
		Vector3 line = B - A;
		factor = Mathf.Clamp(factor, 0f, 1f);
		// Reserves 0.05 for each holder on either side. With 4 holders, index 0 stays in [0.2, 1]
		// and index 3 stays in [0.05, 0.85].
		factor = Mathf.Clamp(factor, 0.05f * (this.m_Holders.Count - i), 1f - 0.05f * i);
		P.position = A + line * factor;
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

/*
 * A pot whose "PotWater" child slides between its starting local position and m_Full as the level
 * changes, and whose colour follows the poured liquid.
 */
using UnityEngine;

public class FillableWater : FillWaterToGlass
{
	#region Members
	private Transform m_Water;
	private Vector3 m_Empty;
	public Vector3 m_Full;
	#endregion

	#region Callbacks
	protected override void Start()
	{
		base.Start();

		m_Water = transform.Find("PotWater");
		// The empty position is the child's position in the scene.
		m_Empty = m_Water.transform.localPosition;

		FindMaterial();
	}

	public override void SetWaterLevel(float value)
	{
		base.SetWaterLevel(value);
		// A level of 0.5, for example, puts the water halfway between m_Empty and m_Full.
		m_Water.transform.localPosition = Vector3.Lerp(m_Empty, m_Full, m_Value);
	}

	public override void SetColor(Color c)
	{
		transform.Find("PotWater").GetComponent<SpriteRenderer>().color = c;
	}
	#endregion
}

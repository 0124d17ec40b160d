/*
 * A glass whose "PotWater" mesh material shows the liquid. The colour is set on the material, and
 * the level drives its "_Alpha" float.
 */
using UnityEngine;

public class FillableWaterGlass : FillWaterToGlass
{
	#region Base Callbacks

	protected override void FindMaterial()
	{
		// Renderer.material returns an instance for this renderer only, so tinting one glass
		// leaves others alone.
		m_Material = transform.Find("PotWater").GetComponent<MeshRenderer>().material;
	}

	public override void SetColor(Color c)
	{
		if (m_Material != null)
		{
			m_Material.color = c;
		}
	}

	public override void SetWaterLevel(float value)
	{
		base.SetWaterLevel(value);
		// This assumes FindMaterial found a material in Start.
		m_Material.SetFloat("_Alpha", m_Value);
	}

	#endregion
}

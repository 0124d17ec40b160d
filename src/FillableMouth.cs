/*
 * A receiving mouth. It always accepts water, switches the owning character's face to Drink while
 * a pour runs and back to Neutral afterwards, and ignores level changes, so it never fills.
 */
using UnityEngine;

public class FillableMouth : FillWaterToGlass
{
	#region Callbacks
	protected override void Start ()
	{
		base.Start ();
		// This is set after base.Start, so it overrides any scene value.
		m_CanRecieveWater = true;
	}

	public override void StartPour()
	{
		GetComponent<HatTrigger>().m_Parent.PlayFacialExpressionFast(ExpressionType.Drink);
	}

	public override void EndPour ()
	{
		GetComponent<HatTrigger>().m_Parent.PlayFacialExpressionFast(ExpressionType.Neutral);
	}

	public override void SetWaterLevel (float value)
	{
		
	}
	#endregion
}

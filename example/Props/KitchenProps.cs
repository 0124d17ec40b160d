using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for the rest of J16-J17 (ice cream, pizza, drinks machine, grill, food exchange, plates and holders). Built after the scene's tweens are stopped.</summary>
	public static class KitchenProps
	{
		public static void Place()
		{
		}
	}
}

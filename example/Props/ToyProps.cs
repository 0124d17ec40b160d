using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for the rest of J18-J19 (shop cart, broom, fire extinguisher, ball, rotating and rope props). Built after the scene's tweens are stopped.</summary>
	public static class ToyProps
	{
		public static void Place()
		{
		}
	}
}

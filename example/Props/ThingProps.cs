using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J16-J22 (kitchen, dispensers, shop and money, toggles and moving props, music, photo booth, sounds and particles).</summary>
	public static class ThingProps
	{
		public static void Place()
		{
		}
	}
}

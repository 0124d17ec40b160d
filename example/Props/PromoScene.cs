using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J26-J31 (remote config and the promotion content).</summary>
	public static class PromoScene
	{
		public static void Place()
		{
		}
	}
}

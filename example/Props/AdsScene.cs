using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J23-J25 (floor locks, ad channels, the ad-control server).</summary>
	public static class AdsScene
	{
		public static void Place()
		{
		}
	}
}

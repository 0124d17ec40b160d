using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J32-J39 (parental gate, grown-ups page, newsletter, rating, privacy, languages, Christmas, tools).</summary>
	public static class GrownUpScene
	{
		public static void Place()
		{
		}
	}
}

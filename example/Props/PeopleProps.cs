using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J10-J15 (faces, dress-up, accessories, holders and seats, hair salon, eating and drinking).</summary>
	public static class PeopleProps
	{
		public static void Place()
		{
		}
	}
}

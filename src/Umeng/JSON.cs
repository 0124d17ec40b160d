/*
 * Static entry point that hands text parsing straight to JSONNode.Parse.
 */
namespace Umeng
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}

// Stand-in for the ad vendor's Common.Sha1Utils: decode decodes nothing and answers null (the value it is given is hidden on purpose), so no signature can match it.
namespace Common
{
	public static class Sha1Utils
	{
		public static string decode(string value) { return null; }
	}
}

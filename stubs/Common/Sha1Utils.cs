// Stand-in for the ad vendor's Common.Sha1Utils: decode decodes nothing (the value it is given is hidden on purpose).
namespace Common
{
	public static class Sha1Utils
	{
		public static string decode(string value) { return string.Empty; }
	}
}

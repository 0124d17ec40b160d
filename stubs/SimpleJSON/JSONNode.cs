// Stand-in for SimpleJSON's JSONNode: Parse reads JSON text (with Newtonsoft.Json) into a node whose
// ToString gives it back as compact JSON.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		private JToken m_Token;

		private JSONNode(JToken token)
		{
			m_Token = token;
		}

		// Throws Newtonsoft.Json.JsonReaderException on malformed text.
		public static JSONNode Parse(string aJSON)
		{
			var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None };
			return new JSONNode(JToken.ReadFrom(reader));
		}

		public override string ToString()
		{
			return m_Token.ToString(Formatting.None);
		}
	}
}

// Stand-in for Umeng's JSON node family (the base that src/Umeng/JSONObject.cs extends): JSONNode with
// Parse and Escape, JSONArray, JSONData (string, number, bool), JSONNull, JSONLazyCreator,
// JSONNodeType and JSONBinaryTag. Compiled into the game's assembly, so JSONObject can override the
// internal ToString(string, string). The text is parsed with Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Umeng
{
	public enum JSONNodeType
	{
		Array, Object, String, Number, NullValue, Boolean, None
	}

	public enum JSONBinaryTag
	{
		Object = 2
	}

	public abstract class JSONNode
	{
		public abstract JSONNodeType Tag { get; }

		public virtual bool IsObject { get { return false; } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }

		public virtual JSONNode Remove(string aKey) { return null; }

		public virtual JSONNode Remove(int aIndex) { return null; }

		public virtual JSONNode Remove(JSONNode aNode) { return null; }

		public virtual IEnumerable<JSONNode> Children { get { yield break; } }

		// Indented text: aIndent is one level, aPrefix the indentation already reached.
		internal virtual string ToString(string aIndent, string aPrefix) { return ToString(); }

		public virtual void Serialize(BinaryWriter aWriter) { }

		public static string Escape(string aText)
		{
			var sb = new StringBuilder();
			foreach (char c in aText)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		// Throws Newtonsoft.Json.JsonReaderException on malformed text.
		public static JSONNode Parse(string aJSON)
		{
			var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None };
			return FromToken(JToken.ReadFrom(reader));
		}

		static JSONNode FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var obj = new JSONObject();
					foreach (JProperty p in ((JObject)token).Properties())
						obj[p.Name] = FromToken(p.Value);
					return obj;
				case JTokenType.Array:
					var arr = new JSONArray();
					foreach (JToken item in (JArray)token)
						arr.Add(null, FromToken(item));
					return arr;
				case JTokenType.Integer:
				case JTokenType.Float:
					return new JSONData(token.ToString(Formatting.None), JSONNodeType.Number);
				case JTokenType.Boolean:
					return new JSONData(token.ToString(Formatting.None), JSONNodeType.Boolean);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return new JSONNull();
				default:
					return new JSONData(token.ToString(), JSONNodeType.String);
			}
		}
	}

	public class JSONArray : JSONNode
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNodeType Tag { get { return JSONNodeType.Array; } }

		// The key is ignored: array items have none.
		public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem ?? new JSONNull()); }

		public override string ToString()
		{
			var parts = new List<string>();
			foreach (JSONNode n in m_List)
				parts.Add(n.ToString());
			return "[" + string.Join(", ", parts) + "]";
		}
	}

	// A string, number or boolean; numbers and booleans keep their JSON text.
	public class JSONData : JSONNode
	{
		private string m_Data;
		private JSONNodeType m_Tag;

		public JSONData(string aData, JSONNodeType aTag)
		{
			m_Data = aData;
			m_Tag = aTag;
		}

		public override JSONNodeType Tag { get { return m_Tag; } }

		public override string ToString()
		{
			return m_Tag == JSONNodeType.String ? "\"" + Escape(m_Data) + "\"" : m_Data;
		}
	}

	public class JSONNull : JSONNode
	{
		public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }

		public override string ToString() { return "null"; }
	}

	// Stands for a missing member of an object: reading through it finds nothing; writing through it
	// creates the object or array under that key in the owner.
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;
		private JSONNode m_Created;

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		public override JSONNodeType Tag { get { return JSONNodeType.None; } }

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { Create(new JSONObject())[aKey] = value; }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (aKey == null)
				Create(new JSONArray()).Add(null, aItem);
			else
				Create(new JSONObject()).Add(aKey, aItem);
		}

		private JSONNode Create(JSONNode aNode)
		{
			if (m_Created == null)
			{
				m_Created = aNode;
				m_Node[m_Key] = aNode;
			}
			return m_Created;
		}

		public override string ToString() { return ""; }
	}
}

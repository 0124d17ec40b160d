/*
 * Implements the object kind of JSONNode on top of a string-keyed Dictionary. Lookups by name and
 * by position read the same dictionary, with positions following its enumeration order. That same
 * order drives text output and binary serialization. Null values are stored as JSONNull, so every
 * stored child can answer ToString and Serialize.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Umeng
{
	public class JSONObject : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public JSONObject() { 
		}

		override public JSONNodeType Tag { get { return JSONNodeType.Object; } }

		override public bool IsObject { get { return true; } }

		/// <summary>
		/// A missing key returns a JSONLazyCreator bound to this object and key instead of null, so
		/// chained reads do not throw; the getter itself never adds to m_Dict.
		/// </summary>
		override public JSONNode this[string aKey] {
			get {
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set { 
				if (value == null)
					value = new JSONNull();
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}
		
		/// <summary>
		/// Position is found by walking the dictionary with ElementAt, so each access is linear in
		/// Count; out-of-range reads return null and out-of-range writes are ignored.
		/// </summary>
		override public JSONNode this[int aIndex] {
			get { 
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				return m_Dict.ElementAt(aIndex).Value;
			}
			set { 
				if (value == null)
					value = new JSONNull();
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}
		
		override public int Count { get { return m_Dict.Count; } }
		
		/// <summary>
		/// A null or empty key is replaced by a fresh Guid string, so keyless items are kept; two
		/// Add("", x) calls give two entries.
		/// </summary>
		override public void Add(string aKey, JSONNode aItem) { 
			if (aItem == null)
				aItem = new JSONNull();
			if (!string.IsNullOrEmpty(aKey)) {
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}
		
		override public JSONNode Remove(string aKey) {
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict [aKey];
			m_Dict.Remove (aKey);
			return tmp;
		}
		
		override public JSONNode Remove(int aIndex) {
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		/// <summary>
		/// Matches by reference; when nothing matches, First throws and the catch returns null.
		/// </summary>
		override public JSONNode Remove(JSONNode aNode) {
			try {
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch {
				return null;
			}
		}

		override public IEnumerable<JSONNode> Children {
			get {
				foreach (KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		
		public IEnumerator GetEnumerator() {
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString ()
		{
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> K in m_Dict)
			{
				// tmp starts as the one-character "{", so any length over 2 means a pair is
				// already written and a comma is due.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape (K.Key) + "\":" + K.Value.ToString ();
			}
			tmp +="}";
			return tmp;
		}
		
		internal override string ToString (string aIndent, string aPrefix)
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> K in m_Dict)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + aIndent + "\"" + JSONNode.Escape (K.Key) + "\" : ";
				tmp += K.Value.ToString(aIndent , aPrefix + aIndent);
			}
			tmp = tmp + "\n" + aPrefix + "}";
			return tmp;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// Writes the tag byte, then the pair count, then each key followed by its value's own
			// serialization, so a reader must consume them in that order.
			aWriter.Write((byte)JSONBinaryTag.Object);
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}	
		}
	}
}

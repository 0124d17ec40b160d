// Stand-in for the Unity engine: JsonUtility on Newtonsoft.Json, following Unity's field rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new UnityFieldResolver() };

        /// <summary>
        /// A top-level JSON array or plain value is also read here, where Unity's FromJson accepts
        /// only a JSON object.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);

        // Public fields and [SerializeField] private fields of serializable types; properties,
        // static, readonly and [NonSerialized] fields are left out. Base class fields come first.
        class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    var level = new List<MemberInfo>();
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
                            level.Add(f);
                    members.InsertRange(0, level);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            static bool Serializable(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (typeof(Object).IsAssignableFrom(t)) return false;
                // Any type compiled into this assembly counts as serializable without
                // [Serializable]. Unity requires that attribute on the types of nested fields.
                if (t.Assembly == typeof(JsonUtility).Assembly) return true;
                return !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
            }
        }
    }
}

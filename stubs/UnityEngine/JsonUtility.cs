// Stand-in for Unity's JsonUtility over System.Text.Json: the serialized fields (public, or [SerializeField]) are the
// JSON keys; enums are numbers; a missing key keeps the field's initial value; null strings, arrays and nested
// serializable objects are written as "", [] and an object of defaults, as Unity writes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    WriteObject(w, obj, obj.GetType(), 0);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return FromElement(doc.RootElement, type);
            }
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(ScriptableObject); b = b.BaseType) chain.Insert(0, b);
            foreach (Type b in chain)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static bool IsList(Type t, out Type elem)
        {
            elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return elem != null;
        }

        static void WriteObject(Utf8JsonWriter w, object obj, Type t, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(t))
            {
                if (typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, obj == null ? null : f.GetValue(obj), f.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue(v != null && (bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v ?? 0));
            else if (t == typeof(float)) w.WriteNumberValue((float)(v ?? 0f));
            else if (t == typeof(double)) w.WriteNumberValue((double)(v ?? 0d));
            else if (t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint)) w.WriteNumberValue(Convert.ToInt64(v ?? 0));
            else if (t == typeof(ulong)) w.WriteNumberValue(Convert.ToUInt64(v ?? 0));
            else if (t == typeof(char)) w.WriteNumberValue((int)(char)(v ?? '\0'));
            else if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", v is Object o ? o.GetInstanceID() : 0); w.WriteEndObject(); }
            else if (IsList(t, out Type elem))
            {
                w.WriteStartArray();
                if (v != null) foreach (object e in (IEnumerable)v) WriteValue(w, e, elem, depth + 1);
                w.WriteEndArray();
            }
            else if (depth > 10) w.WriteNullValue();
            else WriteObject(w, v, v?.GetType() ?? t, depth);
        }

        /// <summary>A JSON value read as the plain value it holds (string, number, bool, or null).</summary>
        public static object Plain(JsonElement v)
        {
            // Plain is an extra public member: Unity's JsonUtility offers only ToJson, FromJson
            // and FromJsonOverwrite, so code that calls Plain builds only against this stub.
            switch (v.ValueKind)
            {
                case JsonValueKind.String: return v.GetString();
                case JsonValueKind.Number: return v.TryGetInt32(out int i) ? (object)i : v.TryGetInt64(out long l) ? (object)l : (object)v.GetSingle();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        internal static object FromElement(JsonElement v, Type t)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String && !long.TryParse(v.GetString(), out _) ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, Convert.ToInt64(Number(v)));
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0;
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(Number(v), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return null;
            if (IsList(t, out Type elem))
            {
                var items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(e => FromElement(e, elem)).ToList() : new List<object>();
                return MakeList(t, elem, items);
            }
            if (v.ValueKind != JsonValueKind.Object) return t.IsValueType ? Activator.CreateInstance(t) : null;
            object obj = Activator.CreateInstance(t, true);
            Fill(obj, v);
            return obj;
        }

        /// <summary>An array or List of type t holding the items.</summary>
        internal static object MakeList(Type t, Type elem, List<object> items)
        {
            if (t.IsArray)
            {
                Array arr = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (object o in items) list.Add(o);
            return list;
        }

        static object Number(JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.String) return double.Parse(v.GetString(), CultureInfo.InvariantCulture);
            if (v.ValueKind != JsonValueKind.Number) return 0d;
            if (v.TryGetInt64(out long l)) return l;
            return v.GetDouble();
        }

        static void Fill(object obj, JsonElement v)
        {
            Dictionary<string, FieldInfo> fields = Fields(obj.GetType()).GroupBy(f => f.Name).ToDictionary(g => g.Key, g => g.Last());
            foreach (JsonProperty p in v.EnumerateObject())
                if (fields.TryGetValue(p.Name, out FieldInfo f) && !typeof(IDictionary).IsAssignableFrom(f.FieldType))
                    f.SetValue(obj, FromElement(p.Value, f.FieldType));
        }
    }
}

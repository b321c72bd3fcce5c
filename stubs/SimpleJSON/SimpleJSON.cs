// A plain stand-in for SimpleJSON: JSON.Parse reads text (through System.Text.Json) into a tree of JSONNodes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Null for empty text; throws a JsonException for text that is not JSON.</summary>
        public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
    }

    /// <summary>A node of a parsed document. A missing key or index reads as a node that equals null, with Value "".</summary>
    public abstract class JSONNode
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            using (JsonDocument doc = JsonDocument.Parse(aJSON, options)) return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o.items[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (JsonElement x in e.EnumerateArray()) a.items.Add(From(x));
                    return a;
                case JsonValueKind.String: return new JSONString(e.GetString());
                // Keeps the number's raw text, so Value and ToString give it as written ("1.50"
                // stays "1.50", "1e3" stays "1e3"), whereas SimpleJSON stores a double and gives
                // back "1.5" and "1000".
                case JsonValueKind.Number: return new JSONNumber(e.GetRawText());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }

        /// <summary>
        /// The indexers are read-only here, and nodes have no Add or Remove; in SimpleJSON the
        /// indexers can also be set, and setting a missing key creates it.
        /// </summary>
        public virtual JSONNode this[string aKey] { get { return JSONMissing.Instance; } }
        public virtual JSONNode this[int aIndex] { get { return JSONMissing.Instance; } }
        public virtual string Value { get { return ""; } }
        public virtual int Count { get { return 0; } }
        public virtual IEnumerable<JSONNode> Children { get { yield break; } }
        public virtual IEnumerable<string> Keys { get { yield break; } }

        public virtual double AsDouble { get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0.0; } }
        public virtual float AsFloat { get { return (float)AsDouble; } }
        public virtual int AsInt { get { return (int)AsDouble; } }
        public virtual long AsLong { get { return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : (long)AsDouble; } }
        public virtual bool AsBool { get { return bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value); } }
        public JSONArray AsArray { get { return this as JSONArray; } }
        public JSONObject AsObject { get { return this as JSONObject; } }

        internal virtual bool IsNullNode { get { return false; } }
        internal abstract void Write(StringBuilder sb);
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }

        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = ReferenceEquals(a, null) || a.IsNullNode, bNull = b == null || (b is JSONNode bn && bn.IsNullNode);
            return aNull && bNull;
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal static void WriteString(StringBuilder sb, string s) { sb.Append(JsonSerializer.Serialize(s)); }
    }

    public class JSONObject : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();
        public override JSONNode this[string aKey] { get { return aKey != null && items.TryGetValue(aKey, out JSONNode n) ? n : JSONMissing.Instance; } }
        public override int Count { get { return items.Count; } }
        public override IEnumerable<JSONNode> Children { get { return items.Values.ToList(); } }
        public override IEnumerable<string> Keys { get { return items.Keys.ToList(); } }
        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in items)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();
        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : JSONMissing.Instance; } }
        public override int Count { get { return items.Count; } }
        public override IEnumerable<JSONNode> Children { get { return items.ToList(); } }
        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                items[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONString : JSONNode
    {
        readonly string value;
        public JSONString(string aData) { value = aData ?? ""; }
        public override string Value { get { return value; } }
        internal override void Write(StringBuilder sb) { WriteString(sb, value); }
    }

    public class JSONNumber : JSONNode
    {
        readonly string raw;
        internal JSONNumber(string raw) { this.raw = raw; }
        public override string Value { get { return raw; } }
        internal override void Write(StringBuilder sb) { sb.Append(raw); }
    }

    public class JSONBool : JSONNode
    {
        readonly bool value;
        public JSONBool(bool aData) { value = aData; }
        public override string Value { get { return value ? "true" : "false"; } }
        public override bool AsBool { get { return value; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        public override string Value { get { return "null"; } }
        public override bool AsBool { get { return false; } }
        internal override bool IsNullNode { get { return true; } }
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }

    /// <summary>What a missing key or index reads as: equals null, Value "", numbers 0.</summary>
    internal sealed class JSONMissing : JSONNode
    {
        internal static readonly JSONMissing Instance = new JSONMissing();
        internal override bool IsNullNode { get { return true; } }
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }
}

// Replacement for the LitJSON library (not served by NuGet), written from the game's calls and built on System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    /// <summary>A parsed JSON value: an object, an array, a string, a number or a bool.</summary>
    public class JsonData
    {
        readonly JsonNode node;

        public JsonData() { node = new JsonObject(); }

        JsonData(JsonNode node) { this.node = node; }

        internal static JsonData Wrap(JsonNode node) => node == null ? null : new JsonData(node);

        /// <summary>The member of an object, or null when it is missing or JSON null.</summary>
        public JsonData this[string key] => node is JsonObject o && o.TryGetPropertyValue(key, out var v) ? Wrap(v) : null;

        public JsonData this[int index] => Wrap(((JsonArray)node)[index]);

        /// <summary>
        /// This gives 0 for a string, number or bool, where LitJSON throws because the value is not
        /// a collection.
        /// </summary>
        public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;

        public override string ToString()
        {
            if (node is JsonValue v)
            {
                switch (v.GetValueKind())
                {
                    case JsonValueKind.String: return v.GetValue<string>();
                    case JsonValueKind.True: return bool.TrueString;
                    case JsonValueKind.False: return bool.FalseString;
                }
            }
            return node.ToJsonString();
        }

        public static explicit operator int(JsonData data) => data.node.GetValue<int>();

        public static explicit operator bool(JsonData data) => data.node.GetValue<bool>();

        /// <summary>Compares the value: a string with a string, JSON with JSON.</summary>
        public override bool Equals(object obj)
        {
            if (obj is string s)
                return node is JsonValue v && v.GetValueKind() == JsonValueKind.String && v.GetValue<string>() == s;
            return obj is JsonData d && JsonNode.DeepEquals(node, d.node);
        }

        public override int GetHashCode() => ToString().GetHashCode();
    }

    /// <summary>Holds the JSON text of the one object written into it, until Reset.</summary>
    public class JsonWriter
    {
        string text = string.Empty;

        public void Reset() => text = string.Empty;

        public bool PrettyPrint { get; set; }

        public int IndentValue { get; set; } = 4;

        internal void Write(object obj)
        {
            if (text.Length > 0)
                throw new InvalidOperationException("A complete JSON value has already been written");
            var options = new JsonSerializerOptions
            {
                WriteIndented = PrettyPrint,
                IndentSize = IndentValue,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            text = JsonMapper.ToNode(obj)?.ToJsonString(options) ?? "null";
        }

        public override string ToString() => text;
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json) => JsonData.Wrap(JsonNode.Parse(json));

        /// <summary>Writes the public fields of obj (arrays, records, numbers, strings, bools, dates) into the writer.</summary>
        public static void ToJson(object obj, JsonWriter writer) => writer.Write(obj);

        internal static JsonNode ToNode(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case int i: return JsonValue.Create(i);
                case long l: return JsonValue.Create(l);
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case DateTime t: return JsonValue.Create(t.ToString("o", CultureInfo.InvariantCulture));
                case IList list:
                    var array = new JsonArray();
                    foreach (var item in list)
                        array.Add(ToNode(item));
                    return array;
            }
            var obj = new JsonObject();
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                obj[field.Name] = ToNode(field.GetValue(value));
            return obj;
        }
    }
}

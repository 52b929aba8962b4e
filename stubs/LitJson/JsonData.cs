// Stands in for the LitJSON library: JsonData wraps a Newtonsoft.Json token and hands the work to it.
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    /// <summary>
    /// A node of parsed JSON. Obtained by JsonMapper.ToObject&lt;JsonData&gt;(json)
    /// or as a JsonData field of a class read by JsonMapper.ToObject&lt;T&gt;.
    /// </summary>
    public class JsonData
    {
        private readonly JToken token;

        internal JsonData(JToken token)
        {
            this.token = token;
        }

        internal JToken Token
        {
            get { return this.token; }
        }

        /// <summary>
        /// The member called <paramref name="key"/> of a JSON object; null when the key is
        /// absent, its value is JSON null, or this node is not an object.
        /// </summary>
        public JsonData this[string key]
        {
            get
            {
                JObject obj = this.token as JObject;
                JToken child;
                if (obj == null || key == null || !obj.TryGetValue(key, StringComparison.Ordinal, out child))
                {
                    return null;
                }
                if (child.Type == JTokenType.Null)
                {
                    return null;
                }
                return new JsonData(child);
            }
        }

        /// <summary>
        /// True when this node is a JSON object having a member called <paramref name="key"/>
        /// (even if that member's value is null).
        /// </summary>
        public bool ContainsKey(string key)
        {
            JObject obj = this.token as JObject;
            JToken child;
            return obj != null && key != null && obj.TryGetValue(key, StringComparison.Ordinal, out child);
        }

        /// <summary>
        /// A string gives its raw text (no quotes), a number its digits, a boolean True/False;
        /// an object or array gives its compact JSON.
        /// </summary>
        public override string ToString()
        {
            JValue value = this.token as JValue;
            if (value == null)
            {
                return this.token.ToString(Formatting.None);
            }
            if (value.Value == null)
            {
                return string.Empty;
            }
            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Fills a JsonData from the JSON subtree it stands for, and writes it back unchanged.
    /// </summary>
    internal class JsonDataConverter : JsonConverter<JsonData>
    {
        public override JsonData ReadJson(JsonReader reader, Type objectType, JsonData existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            return new JsonData(token);
        }

        public override void WriteJson(JsonWriter writer, JsonData value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            value.Token.WriteTo(writer);
        }
    }
}

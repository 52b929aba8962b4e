// Stands in for the LitJSON library: JsonMapper hands the work to Newtonsoft.Json.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    /// <summary>
    /// Maps JSON text onto plain objects and back, the way LitJSON's JsonMapper does:
    /// public fields and public properties, compact output.
    /// </summary>
    public static class JsonMapper
    {
        // The default resolver takes every public instance field and every public property
        // (read through its getter when writing, set through its public setter when reading).
        private static readonly IContractResolver Resolver = new DefaultContractResolver();

        private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings
        {
            ContractResolver = Resolver,
            // Unknown JSON keys are skipped, as LitJSON does.
            MissingMemberHandling = MissingMemberHandling.Ignore,
            // A JSON null for a member leaves the member untouched (default for value types).
            NullValueHandling = NullValueHandling.Ignore,
            // LitJSON builds every list and nested object anew instead of appending to the
            // instance a field initializer already made.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            // Strings that look like dates stay strings.
            DateParseHandling = DateParseHandling.None,
            Converters = { new JsonDataConverter(), new SelfListConverter() },
            Error = ForgiveNullIntoValueType
        };

        private static readonly JsonSerializerSettings WriteSettings = new JsonSerializerSettings
        {
            ContractResolver = Resolver,
            Formatting = Formatting.None,
            // LitJSON writes null members as "key":null and escapes every non-ASCII character.
            NullValueHandling = NullValueHandling.Include,
            StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
            Converters = { new JsonDataConverter() }
        };

        /// <summary>
        /// Reads <paramref name="json"/> into a new instance of <typeparamref name="T"/>.
        /// </summary>
        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, ReadSettings);
        }

        /// <summary>
        /// Writes the public fields and properties of <paramref name="obj"/> as compact JSON.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, WriteSettings);
        }

        private static void ForgiveNullIntoValueType(object sender, ErrorEventArgs args)
        {
            // Only a null (JSON null, or "" read as a number) landing in a value type is forgiven and left default; every other error throws, as in LitJSON.
            Exception error = args.ErrorContext.Error;
            if (error is JsonSerializationException
                && error.Message.StartsWith("Error converting value {null}", StringComparison.Ordinal))
            {
                args.ErrorContext.Handled = true;
            }
        }
    }
}

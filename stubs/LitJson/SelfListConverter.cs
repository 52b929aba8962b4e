// Stands in for the LitJSON library: reads a class that is a list of its own items (class X : List<X>),
// as LitJSON does: a JSON array fills the list, a JSON object fills the item's public fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    internal class SelfListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            Type baseType = objectType.BaseType;
            return baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(List<>)
                && baseType.GetGenericArguments()[0] == objectType;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Read(JToken.Load(reader), objectType, serializer);
        }

        private static object Read(JToken token, Type objectType, JsonSerializer serializer)
        {
            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            object result = Activator.CreateInstance(objectType);
            if (token is JArray)
            {
                foreach (JToken item in (JArray)token)
                {
                    ((IList)result).Add(Read(item, objectType, serializer));
                }
            }
            else
            {
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    FieldInfo field = objectType.GetField(property.Name);
                    if (field != null && property.Value.Type != JTokenType.Null)
                    {
                        field.SetValue(result, property.Value.ToObject(field.FieldType, serializer));
                    }
                }
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Utils
{
    /// <summary>
    /// Reads and writes a List&lt;DateTime?&gt; as an array of Unix epoch milliseconds.
    /// </summary>
    public class ElsaRiaDateTimeListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<DateTime?>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            var result = new List<DateTime?>();
            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                result.Add(reader.TokenType == JsonToken.Null ? (DateTime?)null : ElsaRiaDateTimeConverter.FromEpochMilliseconds(reader));
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var date in (List<DateTime?>)value)
            {
                if (date.HasValue)
                {
                    writer.WriteValue(ElsaRiaDateTimeConverter.ToEpochMilliseconds(date.Value));
                }
                else
                {
                    writer.WriteNull();
                }
            }
            writer.WriteEndArray();
        }
    }
}

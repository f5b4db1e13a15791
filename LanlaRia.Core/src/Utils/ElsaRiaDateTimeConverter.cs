using System;
using Newtonsoft.Json;

namespace LanlaRia.Core.Utils
{
    /// <summary>
    /// Reads and writes DateTime and DateTime? as Unix epoch milliseconds (e.g. 1486392835711).
    /// </summary>
    public class ElsaRiaDateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return objectType == typeof(DateTime) ? default(DateTime) : (DateTime?)null;
            }
            return FromEpochMilliseconds(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(ToEpochMilliseconds((DateTime)value));
        }

        internal static DateTime FromEpochMilliseconds(JsonReader reader)
        {
            if (reader.TokenType == JsonToken.Date)
            {
                return (DateTime)reader.Value;
            }
            return DateTimeOffset.FromUnixTimeMilliseconds(Convert.ToInt64(reader.Value)).LocalDateTime;
        }

        internal static long ToEpochMilliseconds(DateTime value)
        {
            return new DateTimeOffset(value).ToUnixTimeMilliseconds();
        }
    }
}

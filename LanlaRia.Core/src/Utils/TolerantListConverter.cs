using System;
using System.Collections.Generic;
using LanlaRia.Core.Models.Professional;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanlaRia.Core.Utils
{
    /// <summary>
    /// Reads a JSON array into a List&lt;T&gt;, skipping items that do not fit T instead of failing
    /// the whole response. Writes the list as usual.
    /// </summary>
    public abstract class TolerantListConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<T>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            var result = new List<T>();
            foreach (var item in JArray.Load(reader))
            {
                try
                {
                    result.Add(item.ToObject<T>(serializer));
                }
                catch (JsonException)
                {
                }
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var item in (List<T>)value)
            {
                serializer.Serialize(writer, item);
            }
            writer.WriteEndArray();
        }
    }

    /// <summary>
    /// The "categories" list of a pro or of a category search.
    /// </summary>
    public class ElsaRiaCategoriesConverter : TolerantListConverter<CategoryData>
    {
    }

    /// <summary>
    /// The "pros" / "contacts" list of {"pro":{...},"employee":{...}} items.
    /// </summary>
    public class TalbeTosJsonConverter : TolerantListConverter<GetProfessionalResponseData>
    {
    }
}

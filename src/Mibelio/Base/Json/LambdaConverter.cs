using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Mibelio.Base.Json
{
    /// <summary>
    /// Read-only converter that builds T from the JSON object with the given function (it lets the
    /// storage rebuild interface-typed records as their concrete classes).
    /// </summary>
    public class LambdaConverter<T> : JsonConverter
    {
        readonly Func<JObject, JsonSerializer, T> create;

        public LambdaConverter(Func<JObject, JsonSerializer, T> create)
        {
            this.create = create;
        }

        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(T);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            return create(JObject.Load(reader), serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}

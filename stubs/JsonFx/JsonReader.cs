// Replacement for JsonFx.Json (JsonReader.Deserialize<T>): hands the text on to Newtonsoft.Json, filling public fields and properties by name.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, settings);
        }
    }
}

using Newtonsoft.Json;

namespace DeepL.Utilities.Json
{
    /// <summary>
    /// Newtonsoft.Json with fixed settings. Compact output has no spaces, which
    /// TextTranslationRules.AdjustJsonContent relies on.
    /// </summary>
    public class JsonConvert
    {
        private readonly JsonSerializerSettings settings;

        public JsonConvert(bool compact)
        {
            settings = new JsonSerializerSettings { Formatting = compact ? Formatting.None : Formatting.Indented };
        }

        public string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value, settings);
        }

        public T Deserialize<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}

/*
 * Carries the optional regional variant into the translation params; when it is null, the key is
 * left out of the JSON entirely.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class CommonJobParametersDto
    {
        [JsonProperty("regionalVariant", NullValueHandling = NullValueHandling.Ignore)]
        public string RegionalVariant { get; }

        public CommonJobParametersDto(string regionalVariant)
        {
            RegionalVariant = regionalVariant;
        }
    }
}

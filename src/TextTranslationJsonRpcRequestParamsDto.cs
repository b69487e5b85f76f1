/*
 * Params object for the translation method: the texts, the language block, a timestamp and the
 * common job parameters that hold any regional variant.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class TextTranslationJsonRpcRequestParamsDto
    {
        [JsonProperty("texts")]
        public TextDto[] Texts { get; }

        [JsonProperty("lang")]
        public LangDto Language { get; }

        /// <summary>
        /// The factory computes this with GenerateTimestamp over the same texts array, so its value
        /// depends on their letters.
        /// </summary>
        [JsonProperty("timestamp")]
        public long Timestamp { get; }

        [JsonProperty("commonJobParams")]
        public CommonJobParametersDto CommonJobParameters { get; }

        public TextTranslationJsonRpcRequestParamsDto(TextDto[] texts, LangDto lang, long timestamp,
            CommonJobParametersDto commonJobParams)
        {
            Texts = texts;
            Language = lang;
            Timestamp = timestamp;
            CommonJobParameters = commonJobParams;
        }
    }
}

/*
 * Result payload of the translation call: the translated texts, the detected source language code
 * and a confidence flag. The requester reads only the first text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class TextTranslationJsonResponseDto
    {
        [JsonProperty("texts")]
        public TextDto[] Texts { get; }

        [JsonProperty("lang")]
        public string LanguageCode { get; }

        [JsonProperty("lang_is_confident")]
        public bool LanguageIsConfident { get; }

        /// <summary>
        /// Initialized empty, so it stays non-null when the response omits the key.
        /// </summary>
        [JsonProperty("detectedLanguages")]
        public Dictionary<string, double> DetectedLanguages { get; set; } = new Dictionary<string, double>();

        public TextTranslationJsonResponseDto(TextDto[] texts, string lang, bool lang_is_confident)
        {
            Texts = texts;
            LanguageCode = lang;
            LanguageIsConfident = lang_is_confident;
        }
    }
}

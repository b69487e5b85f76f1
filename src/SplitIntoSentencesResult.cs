/*
 * Result payload of the sentence-splitting call. The requester uses only the detected language
 * code and the confidence flag; the split texts hold one array of pieces per input text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class SplitIntoSentencesResult
    {
        [JsonProperty("splitted_texts")]
        public string[][] SplittedTexts { get; }

        [JsonProperty("lang")]
        public string Language { get; }

        [JsonProperty("lang_is_confident")]
        public bool IsLanguageConfident { get; }

        /// <summary>
        /// Starts as an empty dictionary, so it is non-null when the response lacks this key.
        /// </summary>
        [JsonProperty("detectedLanguages")]
        public Dictionary<string, double> DetectedLanguages { get; set; } = new Dictionary<string, double>();

        public SplitIntoSentencesResult(string[][] splitted_texts, string language, bool lang_is_confident)
        {
            SplittedTexts = splitted_texts;
            Language = language;
            IsLanguageConfident = lang_is_confident;
        }
    }
}

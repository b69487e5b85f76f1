/*
 * Params object for the sentence-splitting method used by language detection: the texts to split,
 * plus a nested language block built from the preferred and selected languages passed in.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class SplitIntoSentencesParameters
    {
        [JsonProperty("texts")]
        public string[] Texts { get; }

        [JsonProperty("lang")]
        public SplitIntoSentenceLanguageParameters LanguageSelection { get; }

        public SplitIntoSentencesParameters(string[] texts, string[] preferredLanguages, string selectedSourceLanguage)
        {
            LanguageSelection = new SplitIntoSentenceLanguageParameters(preferredLanguages, selectedSourceLanguage);
            Texts = texts;
        }
    }
}

/*
 * Language hints for a sentence-splitting call: the user-selected source language, which the
 * factory passes as "auto", and the preferred-language list, which defaults to DE and EN there.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class SplitIntoSentenceLanguageParameters
    {
        [JsonProperty("lang_user_selected")]
        public string SelectedSourceLanguage { get; }

        [JsonProperty("user_preferred_langs")]
        public string[] PreferredLanguages { get; }

        public SplitIntoSentenceLanguageParameters(string[] preferredLanguages, string selectedSourceLanguage)
        {
            PreferredLanguages = preferredLanguages;
            SelectedSourceLanguage = selectedSourceLanguage;
        }
    }
}

/*
 * Language block of a translation request: the target language code and the user-selected source
 * language, which the factory always sets to "auto".
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    internal class LangDto
    {
        [JsonProperty("target_lang")]
        public string TargetLanguage { get; }

        [JsonProperty("source_lang_user_selected")]
        public string SourceLanguageUserSelected { get; }

        public LangDto(string targetLanguage, string sourceLanguageUserSelected)
        {
            TargetLanguage = targetLanguage;
            SourceLanguageUserSelected = sourceLanguageUserSelected;
        }
    }
}

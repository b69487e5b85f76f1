/*
 * Builds the two request kinds. Each one first passes the text through the rules' length check,
 * then assembles its params, draws a fresh id from the rules, and hands the URL and JSON-RPC
 * envelope to the injected request constructor. Detection uses the sentence-splitting method, and
 * translation uses the text-handling method.
 */
using System.Globalization;
using DeepL.Utilities.Url;
using System;

namespace DeepL.Rpc.TextTranslation
{
    internal class TextTranslationRequestFactory : ITextTranslationRequestFactory
    {
        public static readonly string[] DefaultPreferredLangs = { "DE", "EN" };
        private readonly Func<IUrl, JsonRpcRequestDto, ITextTranslationJsonRpcRequest> jsonRequestFactory;
        private readonly ITextTranslationRules textTranslationRules;

        public TextTranslationRequestFactory(Func<IUrl, JsonRpcRequestDto, ITextTranslationJsonRpcRequest> jsonRequestFactory, ITextTranslationRules textTranslationRules)
        {
            this.jsonRequestFactory = jsonRequestFactory;
            this.textTranslationRules = textTranslationRules;
        }

        public ITextTranslationJsonRpcRequest CreateRequestForDetectLanguage(IUrl url, string sourceText)
        {
            // The length check runs before CreateId, so text that is too long throws without using
            // up an id.
            textTranslationRules.CheckTextLength(new[] { new TextDto(sourceText) });
            SplitIntoSentencesParameters splitSentences = new SplitIntoSentencesParameters(new[] { sourceText }, DefaultPreferredLangs, "auto");
            return jsonRequestFactory(url, new JsonRpcRequestDto("LMT_split_into_sentences", splitSentences, textTranslationRules.CreateId()));
        }

        public ITextTranslationJsonRpcRequest CreateRequestForTranslation(IUrl url, string sourceText, CultureInfo targetLanguage)
        {
            TextDto[] texts = textTranslationRules.CheckTextLength(new[] { new TextDto(sourceText) });
            string languageCode = targetLanguage.TwoLetterISOLanguageName;
            // For a specific culture the variant is its full name, so en-GB gives code en and
            // variant en-GB. A neutral culture such as en gives a null variant, and the key is
            // then omitted.
            string regionalVariant = targetLanguage.IsNeutralCulture ? null : targetLanguage.Name;
            var paramsDto = new TextTranslationJsonRpcRequestParamsDto(texts, new LangDto(languageCode, "auto"), textTranslationRules.GenerateTimestamp(texts), new CommonJobParametersDto(regionalVariant));
            return jsonRequestFactory(url, new JsonRpcRequestDto("LMT_handle_texts", paramsDto, textTranslationRules.CreateId()));
        }
    }
}

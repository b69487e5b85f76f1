/*
 * Sends detection and translation requests over HTTP and maps the JSON-RPC replies to result
 * models. The constructor builds one HTTP client set up by the rules and keeps the endpoint URL in
 * step with the logged-in user. Each call asks the factory for a request, posts its JSON to the
 * URL after the rules' path check, and deserializes the reply. A non-success status, an
 * unresolvable language code or an empty result is raised as a plain Exception.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Text;
using System.Threading.Tasks;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Routing;
using DeepL.Models.TextTranslation;
using System.Globalization;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Json;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.TextTranslation
{
    internal class TextTranslationRequester : ITextTranslationRequester
    {
        private static readonly JsonConvert jsonConverter = new JsonConvert(true);
        private readonly ITextTranslationRequestFactory textTranslationRequestFactory;
        private readonly ITextTranslationRules textTranslationRules;
        private readonly ILogger logger;
        private readonly ICultures cultures;
        /// <summary>
        /// Reassigned by the user-change subscription and read at the start of each call, so a call
        /// uses whichever URL is current when it begins.
        /// </summary>
        private IUrl url;
        private readonly IHttpClientBuild httpClientBuild;

        public TextTranslationRequester(ITextTranslationRequestFactory textTranslationRequestFactory, ITextTranslationRules textTranslationRules, Func<IHttpClientBuilder> httpClientBuilderFactory, ILoginFacade loginFacade, ILogger logger, IRouter router, ICultures cultures, CompositeDisposable compositeDisposable)
        {
            this.textTranslationRequestFactory = textTranslationRequestFactory;
            this.textTranslationRules = textTranslationRules;
            this.logger = logger;
            this.cultures = cultures;
            // Common request headers are dropped, and the rules' SetupHttpClient adds the Referer
            // header to the client before it is created; requests are then sent through
            // CurrentHttpClient.
            httpClientBuild = httpClientBuilderFactory().WithoutCommonRequestHeader().WithHttpClient(textTranslationRules.SetupHttpClient).Create();
            // Keeps url in step with login changes; the subscription is disposed together with the
            // injected composite disposable.
            loginFacade.ObserveUserChanges.Subscribe(u => url = GetUrl(u)).DisposeLaterBy(compositeDisposable);
            url = GetUrl(loginFacade.CurrentUser);

            // Chooses the route by login state: TextTranslatorUrl when the user is not logged in,
            // TextTranslatorProUrl otherwise.
            IUrl GetUrl(IUser user)
            {
                if (!user.IsLoggedIn)
                {
                    return router.Routes.TextTranslatorUrl;
                }

                return router.Routes.TextTranslatorProUrl;
            }
        }

        public async Task<DetectLanguageResult> DetectLanguage(string text)
        {
            ITextTranslationJsonRpcRequest jsonRpcRequest = textTranslationRequestFactory.CreateRequestForDetectLanguage(url, text);
            StringContent content = new StringContent(jsonRpcRequest.JsonContent, Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClientBuild.CurrentHttpClient.PostAsync(
                textTranslationRules.CheckUrl(jsonRpcRequest.Url.FullPathWithQuery), content).ConfigureAwait(false);
            // A non-success status is logged and then thrown as a generic exception, and the
            // response body is never read.
            if (response.IsSuccessStatusCode == false)
            {
                logger.Warning("Unexpected response for detecting source language in text translation: {StatusCode}", response.StatusCode);
                throw new Exception("Unexpected response for detecting source language in text translation: " + response.StatusCode);
            }

            string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            JsonRpcResponseDto<SplitIntoSentencesResult> translation = jsonConverter.Deserialize<JsonRpcResponseDto<SplitIntoSentencesResult>>(json);
            string languageCode = translation?.Result.Language;
            // The server's language code must resolve to a CultureInfo; a code that cannot be
            // resolved ends the call with an exception naming that code.
            if (cultures.TryResolveLanguageCode(languageCode, out CultureInfo culture) == false)
            {
                throw new Exception("Unexpected response for text translation. Unknown source language code: " + languageCode);
            }

            if (translation == null)
            {
                throw new Exception("Unexpected response for detecting source language in text translation.");
            }

            // Only the confidence flag and the resolved culture are returned; the split texts are
            // discarded.
            return new DetectLanguageResult(translation.Result.IsLanguageConfident, culture);
        }

        public async Task<TextTranslationResult> Translate(string sourceText, CultureInfo targetLanguage)
        {
            ITextTranslationJsonRpcRequest jsonRpcRequest = textTranslationRequestFactory.CreateRequestForTranslation(url, sourceText, targetLanguage);
            StringContent content = new StringContent(jsonRpcRequest.JsonContent, Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClientBuild.CurrentHttpClient.PostAsync(
                textTranslationRules.CheckUrl(jsonRpcRequest.Url.FullPathWithQuery), content).ConfigureAwait(false);
            if (response.IsSuccessStatusCode == false)
            {
                logger.Warning("Unexpected response for text translation: {StatusCode}", response.StatusCode);
                throw new Exception("Unexpected response for text translation: " + response.StatusCode);
            }

            string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            JsonRpcResponseDto<TextTranslationJsonResponseDto> translation = jsonConverter.Deserialize<JsonRpcResponseDto<TextTranslationJsonResponseDto>>(json);
            string languageCode = translation?.Result.LanguageCode;
            if (cultures.TryResolveLanguageCode(languageCode, out CultureInfo culture) == false)
            {
                throw new Exception("Unexpected response for text translation. Unknown source language code: " + languageCode);
            }

            // An empty texts array counts as a failed translation, so a successful result always
            // has at least one text.
            if (translation == null || translation.Result.Texts.Any() == false)
            {
                throw new Exception("Unexpected response for text translation.");
            }

            // Only the first translated text is used. The result pairs the detected and requested
            // languages with the original and translated text.
            return new TextTranslationResult(culture, targetLanguage, sourceText, translation.Result.Texts.First().Text);
        }
    }
}

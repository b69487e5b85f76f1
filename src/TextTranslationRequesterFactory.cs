using System;
using System.Reactive.Disposables;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Routing;
using DeepL.Models.TextTranslation;
using DeepL.Utilities;
using DeepL.Utilities.Logging;

namespace DeepL.Rpc.TextTranslation
{
    /// <summary>
    /// The public start: creates the requester with one rules object, which the request factory,
    /// its requests and the requester share.
    /// </summary>
    public static class TextTranslationRequesterFactory
    {
        public static ITextTranslationRequester Create(IDateTimeOffsetSource dateTimeOffsetSource, IServerInformation serverInformation, IRandomSource randomSource, Func<IHttpClientBuilder> httpClientBuilderFactory, ILoginFacade loginFacade, ILogger logger, IRouter router, ICultures cultures, CompositeDisposable compositeDisposable)
        {
            // There is one rules object for all of them, so ids come from one counter and every
            // body gets the same adjustments.
            TextTranslationRules textTranslationRules = new TextTranslationRules(dateTimeOffsetSource, serverInformation, randomSource);
            // Each request is built through the rules, so its body is adjusted before it is sent.
            TextTranslationRequestFactory textTranslationRequestFactory = new TextTranslationRequestFactory((url, jsonRpcRequestDto) => new RuledJsonRpcRequest(url, jsonRpcRequestDto, textTranslationRules), textTranslationRules);
            // The builder is passed as a factory, so each client is built from a fresh builder.
            return new TextTranslationRequester(textTranslationRequestFactory, textTranslationRules, httpClientBuilderFactory, loginFacade, logger, router, cultures, compositeDisposable);
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Routing;
using DeepL.Models.TextTranslation;
using DeepL.Utilities;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DeepL.Rpc.TextTranslation.Tests
{
    /// <summary>
    /// The three jobs and their error paths, through the public start against a loopback responder.
    /// </summary>
    public class TextTranslationRequesterTests : IDisposable
    {
        private static readonly CultureInfo german = new CultureInfo("de-DE");
        private readonly LoopbackResponder responder = new LoopbackResponder();
        private readonly LoginFacade loginFacade = new LoginFacade();
        private readonly StringWriter warnings = new StringWriter();
        private readonly ITextTranslationRequester requester;

        public TextTranslationRequesterTests()
        {
            // The same route layout as the example: the pro URL adds one path segment.
            Routes routes = new Routes(new Url(responder.Address + "jsonrpc"), new Url(responder.Address + "pro/jsonrpc"));
            // xUnit builds a new instance for each test, so each test gets its own responder,
            // sign-in state and id counter.
            requester = TextTranslationRequesterFactory.Create(new DateTimeOffsetSource(), new ServerInformation("www"), new RandomSource(new Random()),
                () => new HttpClientBuilder("tests"), loginFacade, new Logger(warnings), new Router(routes), new Cultures(), new CompositeDisposable());
        }

        private static string TranslationAnswer(string texts, string lang)
        {
            // texts is spliced in raw, so an empty string gives an empty array.
            return "{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"texts\":[" + texts + "],\"lang\":\"" + lang + "\",\"lang_is_confident\":true}}";
        }

        [Fact]
        public async Task DetectLanguageReturnsTheAnsweredCultureAndPostsToTheFreeUrl()
        {
            responder.Answer = "{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"splitted_texts\":[[\"Hallo Welt.\"]],\"lang\":\"DE\",\"lang_is_confident\":true}}";

            DetectLanguageResult result = await requester.DetectLanguage("Hallo Welt.");

            Assert.Equal("de", result.Culture.Name);
            Assert.True(result.IsConfident);
            var request = Assert.Single(responder.Requests);
            Assert.Equal("/jsonrpc", request.Path);
            // The referer carries the server name "www" given in the constructor.
            Assert.Equal("https://www.translator.example/", request.Referer);
            Assert.Equal("LMT_split_into_sentences", (string) JObject.Parse(request.Body)["method"]);
        }

        [Fact]
        public async Task TranslateReturnsTheTextAndSendsTheRegionalVariantOfASpecificCultureOnly()
        {
            responder.Answer = TranslationAnswer("{\"text\":\"Hallo Welt\"}", "EN");

            TextTranslationResult result = await requester.Translate("Hello world", german);
            // A neutral target, so this second request must leave commonJobParams empty.
            await requester.Translate("Hello world", new CultureInfo("de"));

            Assert.Equal("Hallo Welt", result.TranslatedText);
            Assert.Equal("en", result.SourceLanguage.Name);
            JToken regional = JObject.Parse(responder.Requests[0].Body)["params"];
            // target_lang is the neutral part in lower case, and regionalVariant is the full name.
            Assert.Equal("de", (string) regional["lang"]["target_lang"]);
            Assert.Equal("de-DE", (string) regional["commonJobParams"]["regionalVariant"]);
            Assert.Empty(JObject.Parse(responder.Requests[1].Body)["params"]["commonJobParams"]);
        }

        [Fact]
        public async Task EndpointFollowsTheSignInState()
        {
            responder.Answer = TranslationAnswer("{\"text\":\"Hallo\"}", "EN");

            // Each switch of the sign-in state takes effect on the next request.
            loginFacade.LogIn();
            await requester.Translate("Hello", german);
            loginFacade.LogOut();
            await requester.Translate("Hello", german);

            Assert.Equal(new[] { "/pro/jsonrpc", "/jsonrpc" }, responder.Requests.Select(r => r.Path));
        }

        [Fact]
        public async Task FailedAnswersAndOverlongTextsThrow()
        {
            // "XX" resolves to no neutral culture, so the source language is unknown.
            responder.Answer = TranslationAnswer("{\"text\":\"Hallo\"}", "XX");
            Exception unknownCode = await Assert.ThrowsAsync<Exception>(() => requester.Translate("Hello", german));
            Assert.EndsWith("Unknown source language code: XX", unknownCode.Message);

            // An answer with an empty texts array is refused as well.
            responder.Answer = TranslationAnswer("", "EN");
            Exception noTexts = await Assert.ThrowsAsync<Exception>(() => requester.Translate("Hello", german));
            Assert.Equal("Unexpected response for text translation.", noTexts.Message);

            // An error status is written as a warning and then the call throws.
            responder.StatusCode = HttpStatusCode.InternalServerError;
            await Assert.ThrowsAsync<Exception>(() => requester.DetectLanguage("Hello"));
            Assert.Contains("detecting source language in text translation: InternalServerError", warnings.ToString());

            // The rules accept 5555 characters, so 5556 throws before any request is sent and the
            // count stays at three.
            await Assert.ThrowsAsync<Exception>(() => requester.Translate(new string('a', 5556), german));
            Assert.Equal(3, responder.Requests.Count);
        }

        public void Dispose()
        {
            responder.Dispose();
        }
    }
}

/*
 * Rules that shape each outgoing request: id generation, a spacing change in the serialized JSON
 * chosen by the id, a timestamp derived from the clock and the text, a Referer header, a path
 * check and a cap on total text length. The factory, the request and the requester each call into
 * these rules. The only mutable state is the id counter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net.Http;
using DeepL.Models.Routing;
using DeepL.Utilities;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.TextTranslation
{
    public interface ITextTranslationRules
    {
        string AdjustJsonContent(long id, string jsonContent);
        void SetupHttpClient(HttpClient httpClient);
        string CheckUrl(string url);
        TextDto[] CheckTextLength(TextDto[] texts);
        long CreateId();
        long GenerateTimestamp(TextDto[] texts);
    }

    internal class TextTranslationRules : ITextTranslationRules
    {
        private readonly IDateTimeOffsetSource dateTimeOffsetSource;
        private readonly IServerInformation serverInformation;
        private long nextId;

        public TextTranslationRules(IDateTimeOffsetSource dateTimeOffsetSource, IServerInformation serverInformation, IRandomSource randomSource)
        {
            // The starting id is a multiple of 10000. For example, NextDouble 0.12346 gives
            // 1234.6, which rounds to 1235, and 1235 × 10000 = 12350000.
            nextId = (long)(Math.Round(randomSource.NextDouble() * 10000) * 10000);
            this.dateTimeOffsetSource = dateTimeOffsetSource;
            this.serverInformation = serverInformation;
        }

        public string AdjustJsonContent(long id, string jsonContent)
        {
            // Always adds a space after the method key's colon. When (id+3) is divisible by 13 or
            // (id+5) by 29, it also adds a space before the colon. For example, id 10 gives
            // "method" : and id 11 gives "method": followed by a space. This only matches if the
            // serializer writes no space around the colon.
            return jsonContent.Replace("\"method\":\"", (id + 3) % 13 == 0 || (id + 5) % 29 == 0 ? "\"method\" : \"" : "\"method\": \"");
        }

        public void SetupHttpClient(HttpClient httpClient)
        {
            httpClient.DefaultRequestHeaders.Add("Referer", serverInformation.Server == "test" ? "https://test.translator.example/" : "https://www.translator.example/");
        }

        public string CheckUrl(string url)
        {
            // Rejects any URL not ending in /jsonrpc, including one with a query string after that
            // segment.
            if (url.EndsWith("/jsonrpc") == false)
            {
                throw new Exception("Invalid request!");
            }

            return url;
        }

        public TextDto[] CheckTextLength(TextDto[] texts)
        {
            // The cap applies to the summed UTF-16 length of all texts, so 5555 passes and 5556
            // throws; a null text throws before the comparison.
            if (texts.Select(t => t.Text.Length).Sum() > 5555)
            {
                throw new Exception("Invalid request!");
            }

            return texts;
        }

        private static readonly string[] iis = { "í", "ì", "î", "i", "í̄", "í̱", "ɨ", "ǐ", "ı", "ĩ", "ï", "ī", "i̱" };
        /// <summary>
        /// Alternation tries the entries in the listed order, so where one entry is a prefix of
        /// another, the earlier one matches; each occurrence still counts once.
        /// </summary>
        private static readonly Regex iisRegex = new Regex(string.Join("|", iis.Select(x => $"({x})")));

        public long CreateId()
        {
            // Post-increment returns the current id and then advances it, so successive requests
            // get consecutive ids.
            return nextId++;
        }

        public long GenerateTimestamp(TextDto[] texts)
        {
            long ts = dateTimeOffsetSource.UtcNow.ToUnixTimeMilliseconds();
            long iCount = texts.Aggregate(1L, (i, t) => i + CountIs(t.Text));
            // n is 1 plus the count of listed i-forms across all texts, and the time is rounded
            // down to a multiple of n and then raised by n. For example, ts 1000003 with n = 4
            // gives 1000000 + 4 = 1000004; with no matches, n = 1 and the result is now + 1.
            ts = ts - (ts % iCount) + iCount;
            return ts;
        }

        private int CountIs(string text)
        {
            return iisRegex.Matches(text).Count;
        }
    }

    internal interface ITextTranslationRequestFactory
    {
        ITextTranslationJsonRpcRequest CreateRequestForDetectLanguage(IUrl url, string sourceText);
        ITextTranslationJsonRpcRequest CreateRequestForTranslation(IUrl url, string sourceText, CultureInfo targetLanguage);
    }
}

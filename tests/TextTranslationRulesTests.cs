using System;
using System.Net.Http;
using DeepL.Models.Routing;
using DeepL.Utilities;
using DeepL.Utilities.Url;
using Xunit;

namespace DeepL.Rpc.TextTranslation.Tests
{
    /// <summary>
    /// The service's request rules, with a fixed clock at 1000 ms and a fixed random value.
    /// </summary>
    public class TextTranslationRulesTests : IDateTimeOffsetSource, IRandomSource
    {
        /// <summary>
        /// 1000 ms after the epoch, which keeps the timestamp numbers easy to follow.
        /// </summary>
        public DateTimeOffset UtcNow => DateTimeOffset.FromUnixTimeMilliseconds(1000);

        public double NextDouble()
        {
            // Fixed at 0.5, which makes the first id 50000000.
            return 0.5;
        }

        private TextTranslationRules CreateRules(string server)
        {
            return new TextTranslationRules(this, new ServerInformation(server), this);
        }

        [Fact]
        public void BodySpacingAfterMethodDependsOnTheId()
        {
            TextTranslationRules rules = CreateRules("www");

            // Id 10 passes the first modulus test; the body comes from the compact serializer.
            Assert.Contains("\"method\" : \"m\"", new RuledJsonRpcRequest(new Url("u"), new JsonRpcRequestDto("m", null, 10L), rules).JsonContent);
            // Ids 10 and 24 get a space on both sides of the colon, and 11 gets one only after it.
            Assert.Equal("{\"method\" : \"m\"}", rules.AdjustJsonContent(24, "{\"method\":\"m\"}"));
            Assert.Equal("{\"method\": \"m\"}", rules.AdjustJsonContent(11, "{\"method\":\"m\"}"));
        }

        [Fact]
        public void IdsStartAtAMultipleOf10000AndCountUp()
        {
            TextTranslationRules rules = CreateRules("www");

            Assert.Equal(50000000, rules.CreateId());
            Assert.Equal(50000001, rules.CreateId());
        }

        [Fact]
        public void TimestampRoundsUpToTheCountOfIFormsPlusOne()
        {
            TextTranslationRules rules = CreateRules("www");

            // "Hello" has no i, so the divisor is 1 and 1000 moves up to 1001. "Hi" and "naïve"
            // have one each, so the divisor is 3 and 1000 moves to 1002, the next multiple of 3.
            Assert.Equal(1001, rules.GenerateTimestamp(new[] { new TextDto("Hello") }));
            Assert.Equal(1002, rules.GenerateTimestamp(new[] { new TextDto("Hi"), new TextDto("na\u00efve") }));
        }

        [Fact]
        public void RefererFollowsTheServerName()
        {
            HttpClient test = new HttpClient(), other = new HttpClient();

            CreateRules("test").SetupHttpClient(test);
            CreateRules("www").SetupHttpClient(other);

            // The server name becomes the first label of the referer host.
            Assert.Equal("https://test.translator.example/", test.DefaultRequestHeaders.Referrer.ToString());
            Assert.Equal("https://www.translator.example/", other.DefaultRequestHeaders.Referrer.ToString());
        }

        [Fact]
        public void UrlsAndTextLengthsOutsideTheRulesAreRefused()
        {
            TextTranslationRules rules = CreateRules("www");
            TextDto[] longest = { new TextDto(new string('a', 5000)), new TextDto(new string('a', 555)) };

            Assert.Equal("http://host/jsonrpc", rules.CheckUrl("http://host/jsonrpc"));
            // A path that goes on after /jsonrpc is refused.
            Assert.Throws<Exception>(() => rules.CheckUrl("http://host/jsonrpc/other"));
            // 5000 plus 555 is 5555 characters, which is accepted and returned as the same array.
            // One more character is refused.
            Assert.Same(longest, rules.CheckTextLength(longest));
            Assert.Throws<Exception>(() => rules.CheckTextLength(new[] { longest[0], new TextDto(new string('a', 556)) }));
        }
    }
}

using System;
using System.Net.Http;

namespace DeepL.Rpc
{
    public interface IHttpClientBuilder
    {
        IHttpClientBuilder WithoutCommonRequestHeader();
        IHttpClientBuilder WithHttpClient(Action<HttpClient> setupHttpClient);
        IHttpClientBuild Create();
    }

    public interface IHttpClientBuild
    {
        HttpClient CurrentHttpClient { get; }
    }

    /// <summary>
    /// Creates one HttpClient. The common request header is a User-Agent that names the calling
    /// program.
    /// </summary>
    public class HttpClientBuilder : IHttpClientBuilder
    {
        private readonly string userAgent;
        /// <summary>
        /// On by default, so every client names the calling program unless it is turned off.
        /// </summary>
        private bool withCommonRequestHeader = true;
        private Action<HttpClient> setupHttpClient = httpClient => { };

        public HttpClientBuilder(string userAgent)
        {
            this.userAgent = userAgent;
        }

        public IHttpClientBuilder WithoutCommonRequestHeader()
        {
            withCommonRequestHeader = false;
            return this;
        }

        public IHttpClientBuilder WithHttpClient(Action<HttpClient> setupHttpClient)
        {
            // A second call replaces the earlier action rather than adding to it.
            this.setupHttpClient = setupHttpClient;
            return this;
        }

        public IHttpClientBuild Create()
        {
            // Each Create gives a new HttpClient, so clients share no headers.
            HttpClient httpClient = new HttpClient();
            if (withCommonRequestHeader)
            {
                // ParseAdd throws a FormatException when the value is not a valid product token.
                httpClient.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
            }

            // Runs after the User-Agent is added, so the setup can see or replace it.
            setupHttpClient(httpClient);
            return new HttpClientBuild(httpClient);
        }
    }

    public class HttpClientBuild : IHttpClientBuild
    {
        public HttpClientBuild(HttpClient currentHttpClient)
        {
            CurrentHttpClient = currentHttpClient;
        }

        public HttpClient CurrentHttpClient { get; }
    }
}

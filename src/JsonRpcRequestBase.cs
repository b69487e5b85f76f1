/*
 * Pairs a target URL with a JSON-RPC request object and serializes that object to JSON on first
 * read. The string is cached, so later reads return the same text. Subclasses can override
 * JsonContent to post-process the serialized text.
 */
using DeepL.Utilities.Json;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.TextTranslation
{
    public interface IJsonRequestBase
    {
        IUrl Url { get; }
        string JsonContent { get; }
    }

    public abstract class JsonRpcRequestBase : IJsonRequestBase
    {
        private static readonly JsonConvert jsonConverter = new JsonConvert(true);
        protected readonly JsonRpcRequestDto jsonRpcRequestDto;
        private string jsonContent;

        public JsonRpcRequestBase(IUrl url, JsonRpcRequestDto jsonRpcRequestDto)
        {
            this.jsonRpcRequestDto = jsonRpcRequestDto;
            Url = url;
        }

        public IUrl Url { get; }

        public virtual string JsonContent
        {
            get { return jsonContent ?? (jsonContent = Serialize(jsonRpcRequestDto)); }
        }

        private static string Serialize(JsonRpcRequestDto jsonRpcRequestDto)
        {
            return jsonConverter.Serialize(jsonRpcRequestDto);
        }
    }
}

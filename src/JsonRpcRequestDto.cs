/*
 * Envelope of a JSON-RPC 2.0 call: the version is fixed at "2.0", and the method name, params
 * object and id are written as given under their protocol keys.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    public class JsonRpcRequestDto
    {
        [JsonProperty("jsonrpc")]
        public string Jsonrpc => "2.0";

        [JsonProperty("method")]
        public string Method { get; }

        [JsonProperty("params")]
        public object Params { get; }

        [JsonProperty("id")]
        public object Id { get; }

        public JsonRpcRequestDto(string method, object @params, object id)
        {
            Method = method;
            Params = @params;
            Id = id;
        }
    }
}

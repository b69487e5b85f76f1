/*
 * Envelope of a JSON-RPC response, built through its constructor when deserialized; T selects the
 * payload type read from the result key.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    public class JsonRpcResponseDto<T>
    {
        [JsonProperty("jsonrpc")]
        public string Jsonrpc { get; }

        [JsonProperty("id")]
        public object Id { get; }

        [JsonProperty("result")]
        public T Result { get; }

        public JsonRpcResponseDto(string jsonrpc, object id, T result)
        {
            Jsonrpc = jsonrpc;
            Id = id;
            Result = result;
        }
    }
}

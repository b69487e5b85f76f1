/*
 * Request whose JSON text is the base serialization passed through the rules' adjustment, keyed by
 * the request id, and cached after the first read.
 */
using DeepL.Utilities.Url;

namespace DeepL.Rpc.TextTranslation
{
    internal class RuledJsonRpcRequest : JsonRpcRequestBase, ITextTranslationJsonRpcRequest
    {
        private readonly ITextTranslationRules textTranslationRules;
        private string jsonContent;

        public RuledJsonRpcRequest(IUrl url, JsonRpcRequestDto jsonRpcRequestDto, ITextTranslationRules textTranslationRules) : base(url, jsonRpcRequestDto)
        {
            this.textTranslationRules = textTranslationRules;
        }

        /// <summary>
        /// The unboxing cast needs Id to be a boxed long or null, and a null id is treated as 0.
        /// </summary>
        public override string JsonContent => jsonContent ?? (jsonContent = textTranslationRules.AdjustJsonContent((long) (jsonRpcRequestDto.Id ?? 0L), base.JsonContent));
    }
}

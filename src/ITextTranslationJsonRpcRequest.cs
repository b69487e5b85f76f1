namespace DeepL.Rpc.TextTranslation
{
    /// <summary>
    /// A detect or translate request, with its body adjusted by the rules.
    /// </summary>
    internal interface ITextTranslationJsonRpcRequest : IJsonRequestBase
    {
    }
}

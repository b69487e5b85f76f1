namespace DeepL.Utilities.Url
{
    public interface IUrl
    {
        string FullPathWithQuery { get; }
    }

    /// <summary>
    /// An absolute URL, such as "http://127.0.0.1:5000/jsonrpc".
    /// </summary>
    public class Url : IUrl
    {
        public Url(string fullPathWithQuery)
        {
            FullPathWithQuery = fullPathWithQuery;
        }

        public string FullPathWithQuery { get; }
    }
}

using DeepL.Utilities.Url;

namespace DeepL.Models.Routing
{
    public interface IRouter
    {
        Routes Routes { get; }
    }

    public interface IServerInformation
    {
        /// <summary>
        /// Becomes the first label of the referer host, as the rules tests show.
        /// </summary>
        string Server { get; }
    }

    /// <summary>
    /// The free and the pro endpoint of the translation web service, as the caller sets them.
    /// </summary>
    public class Routes
    {
        /// <summary>
        /// Both URLs are kept as given and nothing checks them here. The pro URL is used while the
        /// user is signed in.
        /// </summary>
        public Routes(IUrl textTranslatorUrl, IUrl textTranslatorProUrl)
        {
            TextTranslatorUrl = textTranslatorUrl;
            TextTranslatorProUrl = textTranslatorProUrl;
        }

        public IUrl TextTranslatorUrl { get; }
        public IUrl TextTranslatorProUrl { get; }
    }

    public class Router : IRouter
    {
        public Router(Routes routes)
        {
            Routes = routes;
        }

        public Routes Routes { get; }
    }

    public class ServerInformation : IServerInformation
    {
        public ServerInformation(string server)
        {
            Server = server;
        }

        public string Server { get; }
    }
}

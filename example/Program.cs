using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Routing;
using DeepL.Models.TextTranslation;
using DeepL.Rpc;
using DeepL.Rpc.TextTranslation;
using DeepL.Utilities;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;

namespace Example
{
    /// <summary>
    /// Arguments: the service's address (such as http://127.0.0.1:5000/), a target culture, then
    /// one or more texts. Detects and translates each text; exits with 1 when any text failed.
    /// </summary>
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            // A culture name that does not exist throws here, before any request is made.
            CultureInfo targetLanguage = new CultureInfo(args[1]);
            // args[0] is joined without a separator, so it must end with a slash. While the user
            // is signed in, requests go to the pro route.
            Routes routes = new Routes(new Url(args[0] + "jsonrpc"), new Url(args[0] + "pro/jsonrpc"));
            int failed = 0;
            // Anything the requester adds to the composite is disposed when this block ends.
            using (CompositeDisposable compositeDisposable = new CompositeDisposable())
            {
                ITextTranslationRequester requester = TextTranslationRequesterFactory.Create(new DateTimeOffsetSource(), new ServerInformation("www"), new RandomSource(new Random()),
                    () => new HttpClientBuilder("example"), new LoginFacade(), new Logger(Console.Error), new Router(routes), new Cultures(), compositeDisposable);
                foreach (string text in args.Skip(2))
                {
                    // A long text is shown as its first 57 characters plus "...", 60 in all.
                    Console.WriteLine(text.Length > 60 ? text.Substring(0, 57) + "..." : text);
                    // A failure on one text is counted and the loop goes on with the next one.
                    // Detection and translation are two separate requests.
                    try
                    {
                        DetectLanguageResult detected = await requester.DetectLanguage(text);
                        Console.WriteLine("  detected: " + detected.Culture.Name + (detected.IsConfident ? " (confident)" : " (not confident)"));
                        TextTranslationResult translation = await requester.Translate(text, targetLanguage);
                        Console.WriteLine("  " + translation.SourceLanguage.Name + " -> " + translation.TargetLanguage.Name + ": " + translation.TranslatedText);
                    }
                    catch (Exception exception)
                    {
                        failed++;
                        Console.WriteLine("  error: " + exception.Message);
                    }
                }
            }

            return failed == 0 ? 0 : 1;
        }
    }
}

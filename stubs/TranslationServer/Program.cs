// Stand-in for the translation web service, which cannot be had here. It answers JSON-RPC POSTs to
// any path that ends with /jsonrpc and computes each result from the request: the language by
// counting common words, the translation word by word through one small dictionary. It checks none
// of the service's request rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace TranslationServer
{
    internal static class Program
    {
        private static readonly string[] languages = { "EN", "DE", "FR" };
        private static readonly string[][] commonWords =
        {
            new[] { "the", "is", "and", "of", "to", "in", "it", "this" },
            new[] { "der", "die", "das", "ist", "und", "nicht", "ein", "ich" },
            new[] { "le", "la", "les", "est", "et", "un", "une", "je" },
        };
        /// <summary>
        /// One row a word, in the order of the languages.
        /// </summary>
        private static readonly string[][] dictionary =
        {
            new[] { "hello", "hallo", "bonjour" }, new[] { "world", "Welt", "monde" },
            new[] { "good", "gut", "bon" }, new[] { "morning", "Morgen", "matin" },
            new[] { "the", "das", "le" }, new[] { "house", "Haus", "maison" },
            new[] { "is", "ist", "est" }, new[] { "small", "klein", "petit" },
            new[] { "big", "groß", "grand" }, new[] { "and", "und", "et" },
            new[] { "a", "ein", "un" }, new[] { "cat", "Katze", "chat" },
            new[] { "dog", "Hund", "chien" }, new[] { "day", "Tag", "jour" },
            new[] { "water", "Wasser", "eau" }, new[] { "book", "Buch", "livre" },
            new[] { "yes", "ja", "oui" }, new[] { "no", "nein", "non" },
            new[] { "not", "nicht", "pas" }, new[] { "i", "ich", "je" },
        };
        private static readonly Regex wordRegex = new Regex(@"\p{L}+");

        private static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Listening on " + args[0]);
            while (true)
            {
                Serve(listener.GetContext());
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            JsonNode request = context.Request.HttpMethod == "POST" && path.EndsWith("/jsonrpc") ? JsonNode.Parse(context.Request.InputStream) : null;
            string method = (string) request?["method"];
            Console.WriteLine(path + " " + method);
            JsonObject result = null;
            if (method == "LMT_split_into_sentences")
            {
                string[] texts = request["params"]["texts"].AsArray().Select(t => (string) t).ToArray();
                result = Detect(texts);
                result["splitted_texts"] = new JsonArray(texts.Select(t => (JsonNode) new JsonArray(
                    Regex.Split(t, @"(?<=[.!?])\s*").Where(s => s.Trim() != "").Select(s => (JsonNode) s.Trim()).ToArray())).ToArray());
            }
            else if (method == "LMT_handle_texts")
            {
                string[] texts = request["params"]["texts"].AsArray().Select(t => (string) t["text"]).ToArray();
                result = Detect(texts);
                int from = Array.IndexOf(languages, (string) result["lang"]);
                int to = Array.IndexOf(languages, ((string) request["params"]["lang"]["target_lang"]).ToUpperInvariant());
                result["texts"] = new JsonArray(texts.Select(t => (JsonNode) new JsonObject { ["text"] = Translate(t, from, to) }).ToArray());
            }

            context.Response.StatusCode = request == null ? 404 : result == null ? 400 : 200;
            if (result != null)
            {
                JsonObject response = new JsonObject { ["jsonrpc"] = "2.0", ["id"] = request["id"]?.DeepClone(), ["result"] = result };
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(response.ToJsonString()));
            }

            context.Response.Close();
        }

        /// <summary>
        /// The language with the most common words wins, the first on a tie; more than one hit is
        /// confident.
        /// </summary>
        private static JsonObject Detect(IEnumerable<string> texts)
        {
            string[] words = texts.SelectMany(t => wordRegex.Matches(t).Select(m => m.Value.ToLowerInvariant())).ToArray();
            int[] hits = commonWords.Select(common => words.Count(common.Contains)).ToArray();
            int best = Array.IndexOf(hits, hits.Max());
            return new JsonObject { ["lang"] = languages[best], ["lang_is_confident"] = hits[best] > 1 };
        }

        /// <summary>
        /// Replaces each known word, keeping an upper-case first letter; other words stay as they are.
        /// </summary>
        private static string Translate(string text, int from, int to)
        {
            return wordRegex.Replace(text, match =>
            {
                string[] row = to < 0 ? null : dictionary.FirstOrDefault(r => string.Equals(r[from], match.Value, StringComparison.OrdinalIgnoreCase));
                if (row == null)
                {
                    return match.Value;
                }

                return char.IsUpper(match.Value[0]) ? char.ToUpperInvariant(row[to][0]) + row[to].Substring(1) : row[to];
            });
        }
    }
}

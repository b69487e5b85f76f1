/*
 * One text item, serialized as an object with a single text key.
 */
using Newtonsoft.Json;

namespace DeepL.Rpc.TextTranslation
{
    public class TextDto
    {
        [JsonProperty("text")]
        public string Text { get; }

        public TextDto(string text)
        {
            Text = text;
        }
    }
}

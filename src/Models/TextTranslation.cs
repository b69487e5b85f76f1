using System.Globalization;
using System.Threading.Tasks;

namespace DeepL.Models.TextTranslation
{
    public interface ITextTranslationRequester
    {
        Task<DetectLanguageResult> DetectLanguage(string text);
        /// <summary>
        /// The target may be neutral or specific. A specific culture also sends its full name as
        /// the regional variant.
        /// </summary>
        Task<TextTranslationResult> Translate(string sourceText, CultureInfo targetLanguage);
    }

    public class DetectLanguageResult
    {
        public DetectLanguageResult(bool isConfident, CultureInfo culture)
        {
            IsConfident = isConfident;
            Culture = culture;
        }

        public bool IsConfident { get; }
        /// <summary>
        /// A neutral culture resolved from the answered code, such as "de".
        /// </summary>
        public CultureInfo Culture { get; }
    }

    public class TextTranslationResult
    {
        public TextTranslationResult(CultureInfo sourceLanguage, CultureInfo targetLanguage, string sourceText, string translatedText)
        {
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            SourceText = sourceText;
            TranslatedText = translatedText;
        }

        /// <summary>
        /// Resolved from the answered code. An unknown code makes Translate throw.
        /// </summary>
        public CultureInfo SourceLanguage { get; }
        public CultureInfo TargetLanguage { get; }
        public string SourceText { get; }
        public string TranslatedText { get; }
    }
}

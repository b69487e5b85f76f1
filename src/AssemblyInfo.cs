using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DeepL.Rpc.TextTranslation.Tests")]

namespace DeepL.Rpc.TextTranslation
{
    internal class AssemblyInfo
    {
    }
}

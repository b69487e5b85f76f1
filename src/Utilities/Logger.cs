using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DeepL.Utilities.Logging
{
    public interface ILogger
    {
        void Warning(string messageTemplate, params object[] values);
    }

    /// <summary>
    /// Writes each warning as one line, its {Name} holes filled in order by the values. Callers
    /// pass Console.Error.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly Regex holeRegex = new Regex(@"\{\w+\}");
        private readonly TextWriter output;

        public Logger(TextWriter output)
        {
            this.output = output;
        }

        public void Warning(string messageTemplate, params object[] values)
        {
            int index = 0;
            output.WriteLine("warning: " + holeRegex.Replace(messageTemplate, hole => index < values.Length ? Convert.ToString(values[index++]) : hole.Value));
        }
    }
}

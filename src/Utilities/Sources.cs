using System;

namespace DeepL.Utilities
{
    public interface IDateTimeOffsetSource
    {
        DateTimeOffset UtcNow { get; }
    }

    public interface IRandomSource
    {
        double NextDouble();
    }

    public class DateTimeOffsetSource : IDateTimeOffsetSource
    {
        /// <summary>
        /// Read fresh on each access. The tests put a fixed clock in its place.
        /// </summary>
        public DateTimeOffset UtcNow => DateTimeOffset.UtcNow;
    }

    public class RandomSource : IRandomSource
    {
        private readonly Random random;

        public RandomSource(Random random)
        {
            this.random = random;
        }

        public double NextDouble()
        {
            // In the range [0, 1). System.Random is not thread safe, so calls must not overlap.
            return random.NextDouble();
        }
    }
}

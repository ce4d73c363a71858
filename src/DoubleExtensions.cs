using System;

namespace birthData
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Clamps a value within a specified range.
        /// </summary>
        /// <param name="self">The value being clamped.</param>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        /// <returns>The clamped value.</returns>
        public static double Clamp(this double self, double min, double max)
        {
            return Math.Min(max, Math.Max(self, min));
        }
    }
}

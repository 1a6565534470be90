/*
 * Orders value sources by the text of the values they produce, using the given culture and
 * optional case-insensitivity, with null sources placed first.
 */
using System;
using System.Collections.Generic;

namespace Ledger
{
    internal sealed class CultureComparer<T> : IComparer<IValueSource<T>>
        where T : IComparable, IComparable<T>
    {
        private readonly System.Globalization.CultureInfo Culture;
        private readonly bool IgnoreCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureComparer{T}"/> class.
        /// </summary>
        public CultureComparer(System.Globalization.CultureInfo culture, bool ignoreCase)
        {
            this.Culture = culture;
            this.IgnoreCase = ignoreCase;
        }

        public int Compare(IValueSource<T> x, IValueSource<T> y)
        {
            // The same reference on both sides, including both being null, counts as equal before
            // either null check runs.
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1; // In .Net, null is smaller than any other object.
            if (y == null) return +1; // In .Net, null is smaller than any other object.

            // Values are compared as strings, not as T, so numbers sort as text: 10 comes before 9
            // because the character 1 sorts before 9.
            return String.Compare(x.Produce().ToString(), y.Produce().ToString(), this.IgnoreCase, this.Culture);
        }
    }
}

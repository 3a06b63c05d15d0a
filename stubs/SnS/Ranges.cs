// Stand-in for the SnS signal library, which can't be had: the members that XO calls, written from its callers.
using System;
using System.Globalization;


namespace SnS.Ranges
{
    /// <summary>A closed interval of doubles; equal when both ends are equal.</summary>
    public class RangeD
    {
        private double low;
        private double high;

        public RangeD() { }

        public RangeD(double low, double high)
        {
            this.low = low;
            this.high = high;
        }

        public static RangeD NaN { get { return new RangeD(double.NaN, double.NaN); } }

        /// <summary>Moves the low end only; High stays.</summary>
        public double Low { get { return low; } set { low = value; } }
        public double High { get { return high; } set { high = value; } }
        /// <summary>Moves the high end so that the range starts at Low and is value long.</summary>
        public double Length { get { return high - low; } set { high = low + value; } }

        public bool Includes(double value)
        {
            return low <= value && value <= high;
        }

        public RangeD Union(RangeD other)
        {
            return new RangeD(Math.Min(low, other.low), Math.Max(high, other.high));
        }

        public override bool Equals(object obj)
        {
            RangeD other = obj as RangeD;
            return other != null && low.Equals(other.low) && high.Equals(other.high);
        }

        public override int GetHashCode()
        {
            return low.GetHashCode() ^ (high.GetHashCode() * 31);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}, {1}]", low, high);
        }
    }

    public class RangeL
    {
        private long low;
        private long high;

        public RangeL(long low, long high)
        {
            this.low = low;
            this.high = high;
        }

        public long Low { get { return low; } }
        public long High { get { return high; } }

        public override string ToString()
        {
            return "[" + low + ", " + high + "]";
        }
    }
}

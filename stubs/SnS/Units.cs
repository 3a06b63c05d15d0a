// Stand-in for the SnS signal library, which can't be had: the members that XO calls, written from its callers.
using System;
using System.Globalization;


namespace SnS.Units
{
    /// <summary>
    /// A unit (symbol and quantity) that formats values with SI prefixes; a Unit read by TryParse
    /// also carries the value read.
    /// </summary>
    public class Unit
    {
        private static readonly string[] prefixes = { "f", "p", "n", "µ", "m", "", "k", "M", "G", "T" };
        private const int noPrefixIndex = 5;

        private readonly string symbol;
        private readonly string quantity;
        private readonly double value;

        public Unit(string symbol, string quantity) : this(symbol, quantity, double.NaN) { }

        private Unit(string symbol, string quantity, double value)
        {
            this.symbol = symbol;
            this.quantity = quantity;
            this.value = value;
        }

        public string Symbol { get { return symbol; } }
        public string Quantity { get { return quantity; } }
        public double Value { get { return value; } }

        /// <summary>An SI prefix and at most two decimals, e.g. 0.01 s gives "10 ms".</summary>
        public string ToString(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value) || value == 0)
            {
                return (value == 0 ? "0" : value.ToString(CultureInfo.InvariantCulture)) + " " + symbol;
            }
            int exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            exponent = Math.Max(-noPrefixIndex, Math.Min(prefixes.Length - 1 - noPrefixIndex, exponent));
            double scaled = Math.Round(value / Math.Pow(1000, exponent), 2);
            return scaled.ToString("0.##", CultureInfo.InvariantCulture) + " " + prefixes[exponent + noPrefixIndex] + symbol;
        }

        /// <summary>
        /// Reads a number with an optional SI prefix and this unit's symbol, e.g. "5000", "20k" or
        /// "1.5 MHz".
        /// </summary>
        public bool TryParse(string text, out Unit result)
        {
            result = null;
            if (text == null) { return false; }
            string s = text.Trim();
            if (symbol.Length > 0 && s.EndsWith(symbol, StringComparison.Ordinal)) { s = s.Substring(0, s.Length - symbol.Length).TrimEnd(); }
            // The prefix becomes a decimal exponent, so that "2.01M" reads as exactly 2010000.
            string exponent = "";
            if (s.Length > 1)
            {
                string last = s.Substring(s.Length - 1);
                int index = last == "u" ? Array.IndexOf(prefixes, "µ") : Array.IndexOf(prefixes, last);
                if (index >= 0)
                {
                    exponent = "e" + (3 * (index - noPrefixIndex)).ToString(CultureInfo.InvariantCulture);
                    s = s.Substring(0, s.Length - 1).TrimEnd();
                }
            }
            double number;
            if (!double.TryParse(s + exponent, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) { return false; }
            result = new Unit(symbol, quantity, number);
            return true;
        }

        public override string ToString() { return symbol; }
    }

    public static class StaticUnits
    {
        public static readonly Unit Time = new Unit("s", "Time");
        public static readonly Unit Frequency = new Unit("Hz", "Frequency");
        public static readonly Unit Voltage = new Unit("V", "Voltage");
        /// <summary>A plain number with SI prefixes and no symbol.</summary>
        public static readonly Unit SIUnit = new Unit("", "");
    }
}

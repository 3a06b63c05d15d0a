// Stand-in for the SnS signal library, which can't be had: the members that XO calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SnS.Ranges;
using SnS.Units;


namespace SnS.Signals
{
    /// <summary>
    /// Evenly spaced samples: sample i lies at StartX + i * ScaleX. Files of signals keep a null in
    /// the place of a channel that was off.
    /// </summary>
    public abstract class Signal
    {
        private Unit unitX = StaticUnits.Time;
        private Unit unitY = StaticUnits.Voltage;

        protected Signal(double startX, double scaleX)
        {
            StartX = startX;
            ScaleX = scaleX;
        }

        public Unit UnitX { get { return unitX; } set { unitX = value; } }
        public Unit UnitY { get { return unitY; } set { unitY = value; } }
        public double StartX { get; set; }
        public double ScaleX { get; set; }

        public abstract int Length { get; }
        public abstract double this[int index] { get; }

        public double GetX(int index) { return StartX + index * ScaleX; }

        public RangeD RangeX { get { return new RangeD(StartX, GetX(Math.Max(Length - 1, 0))); } }

        /// <summary>Smallest and largest sample whose X lies in [lowX, highX]; NaN when none does.</summary>
        public RangeD GetRangeY(double lowX, double highX)
        {
            double min = double.PositiveInfinity;
            double max = double.NegativeInfinity;
            for (int i = 0; i < Length; i++)
            {
                double x = GetX(i);
                if (x < lowX || x > highX) { continue; }
                min = Math.Min(min, this[i]);
                max = Math.Max(max, this[i]);
            }
            return min > max ? RangeD.NaN : new RangeD(min, max);
        }

        public static void Save(string path, IEnumerable<Signal> signals)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                List<Signal> list = new List<Signal>(signals);
                writer.Write(list.Count);
                foreach (Signal signal in list)
                {
                    writer.Write(signal != null);
                    if (signal == null) { continue; }
                    writer.Write(signal.UnitX.Symbol);
                    writer.Write(signal.UnitX.Quantity);
                    writer.Write(signal.UnitY.Symbol);
                    writer.Write(signal.UnitY.Quantity);
                    writer.Write(signal.StartX);
                    writer.Write(signal.ScaleX);
                    writer.Write(signal.Length);
                    for (int i = 0; i < signal.Length; i++) { writer.Write(signal[i]); }
                }
            }
        }

        public static Signal[] Load(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                Signal[] signals = new Signal[reader.ReadInt32()];
                for (int s = 0; s < signals.Length; s++)
                {
                    if (!reader.ReadBoolean()) { continue; }
                    Unit unitX = new Unit(reader.ReadString(), reader.ReadString());
                    Unit unitY = new Unit(reader.ReadString(), reader.ReadString());
                    double startX = reader.ReadDouble();
                    double scaleX = reader.ReadDouble();
                    double[] samples = new double[reader.ReadInt32()];
                    for (int i = 0; i < samples.Length; i++) { samples[i] = reader.ReadDouble(); }
                    Signal signal = new Signal1(startX, scaleX, samples);
                    signal.UnitX = unitX;
                    signal.UnitY = unitY;
                    signals[s] = signal;
                }
                return signals;
            }
        }

        /// <summary>The first signal of a file.</summary>
        public static Signal LoadOne(string path)
        {
            Signal[] signals = Load(path);
            return signals.Length > 0 ? signals[0] : null;
        }
    }

    public class Signal1 : Signal
    {
        private readonly double[] samples;

        public Signal1(double startX, double scaleX, double[] samples) : base(startX, scaleX)
        {
            this.samples = samples;
        }

        public override int Length { get { return samples.Length; } }
        public override double this[int index] { get { return samples[index]; } }
    }

    /// <summary>Samples kept as floats.</summary>
    public class SignalF : Signal
    {
        private readonly float[] samples;

        public SignalF(double startX, double scaleX, float[] samples) : base(startX, scaleX)
        {
            this.samples = samples;
        }

        public override int Length { get { return samples.Length; } }
        public override double this[int index] { get { return samples[index]; } }
    }

    public static class SignalExport
    {
        /// <summary>
        /// One row a sample: the X of the first signal, then each signal's value; a null signal or
        /// a shorter one leaves its cells empty.
        /// </summary>
        public static void ToCSV(string path, IEnumerable<Signal> signals)
        {
            List<Signal> list = new List<Signal>(signals);
            Signal first = list.Find(s => s != null);
            using (StreamWriter writer = new StreamWriter(path))
            {
                List<string> header = new List<string>();
                header.Add(first == null ? "" : first.UnitX.Quantity);
                foreach (Signal signal in list) { header.Add(signal == null ? "" : signal.UnitY.Quantity); }
                writer.WriteLine(string.Join(",", header));
                int length = first == null ? 0 : first.Length;
                for (int i = 0; i < length; i++)
                {
                    List<string> row = new List<string>();
                    row.Add(Format(first.GetX(i)));
                    foreach (Signal signal in list) { row.Add(signal != null && i < signal.Length ? Format(signal[i]) : ""); }
                    writer.WriteLine(string.Join(",", row));
                }
            }
        }

        public static void ToCSV(string path, string quantityX, string quantityY, Signal signal)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(quantityX + "," + quantityY);
                for (int i = 0; i < signal.Length; i++) { writer.WriteLine(Format(signal.GetX(i)) + "," + Format(signal[i])); }
            }
        }

        private static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}

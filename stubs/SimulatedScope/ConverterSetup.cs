// Stand-in for scope hardware, which can't be had here: a simulated driver plug-in that XO finds and loads like a real one.
using System;
using System.Collections.Generic;
using SnS.Ranges;
using SnS.Signals;
using XO.DeviceModel;


namespace SimulatedScope
{
    /// <summary>What the converter runs with; changed only by ConverterModel.Commit.</summary>
    internal class ConverterSetup : IConverterSetup, IAcquisitionSetup
    {
        /// <summary>How many samples past the block start the trigger looks for an edge.</summary>
        private const long TriggerSearchSamples = 1000000;

        private readonly ChannelSetup[] channels;

        public ConverterSetup(int channelCount)
        {
            channels = new ChannelSetup[channelCount];
            for (int i = 0; i < channelCount; i++) { channels[i] = new ChannelSetup(Waveform.Name(i)); }
            Rate = 1e6;
            Count = 10000;
            CaptureMode = CaptureModes.Normal;
        }

        public IList<IChannelSetup> Channel { get { return Array.AsReadOnly<IChannelSetup>(channels); } }
        public IAcquisitionSetup Acquisition { get { return this; } }
        public CaptureModes CaptureMode { get; internal set; }
        public long Count { get; internal set; }
        public double Rate { get; internal set; }

        internal ChannelSetup[] Channels { get { return channels; } }
        internal bool TriggerEnabled { get; set; }
        /// <summary>Index of the channel whose edges trigger a block.</summary>
        internal int TriggerSource { get; set; }

        /// <summary>The simulated scope keeps no settings of its own between runs.</summary>
        public void Save()
        {
        }

        public IConverterModel CreateModel()
        {
            lock (this) { return new ConverterModel(this); }
        }

        /// <summary>
        /// Samples the inputs from time start on the signals' clock, or from the first trigger
        /// edge after it when the trigger is on.
        /// </summary>
        internal Signal[] Generate(double start)
        {
            double t0 = TriggerEnabled ? FindEdge(start) : start;
            Signal[] signals = new Signal[channels.Length];
            for (int c = 0; c < channels.Length; c++)
            {
                ChannelSetup channel = channels[c];
                if (!channel.Enabled) { continue; }
                double[] samples = new double[Count];
                for (int i = 0; i < samples.Length; i++)
                {
                    double value = Waveform.Value(c, t0 + i / Rate, channel.Coupling);
                    samples[i] = Math.Max(channel.Range.Low, Math.Min(channel.Range.High, value));
                }
                signals[c] = new Signal1(0, 1 / Rate, samples);
            }
            return signals;
        }

        /// <summary>The time of the first sample at or after start past a 0 V crossing; start if none.</summary>
        private double FindEdge(double start)
        {
            ChannelSetup source = channels[TriggerSource];
            bool rising = source.TriggerMode == TriggerModes.Rising;
            double previous = Waveform.Value(TriggerSource, start - 1 / Rate, source.Coupling);
            long limit = Math.Max(Count, TriggerSearchSamples);
            for (long i = 0; i < limit; i++)
            {
                double t = start + i / Rate;
                double value = Waveform.Value(TriggerSource, t, source.Coupling);
                if (rising ? previous < 0 && value >= 0 : previous > 0 && value <= 0) { return t; }
                previous = value;
            }
            return start;
        }
    }

    internal class ChannelSetup : IChannelSetup
    {
        public ChannelSetup(string name)
        {
            Name = name;
            Enabled = true;
            Range = new RangeD(-5, 5);
            Coupling = ChannelCouplings.DC;
            TriggerMode = TriggerModes.Rising;
        }

        public string Name { get; private set; }
        public bool Enabled { get; internal set; }
        public RangeD Range { get; internal set; }
        internal ChannelCouplings Coupling { get; set; }
        /// <summary>The edge this channel triggers on when it is the trigger source.</summary>
        internal TriggerModes TriggerMode { get; set; }
    }

    /// <summary>
    /// The signals on the inputs: A a sine, B a square, C a triangle and D a sawtooth, each with a
    /// DC offset smaller than its amplitude, so that it crosses 0 V with either coupling.
    /// </summary>
    internal static class Waveform
    {
        private static readonly double[] frequency = { 1000, 500, 2000, 250 };
        private static readonly double[] amplitude = { 1.5, 1.0, 2.0, 1.2 };
        private static readonly double[] offset = { 0.3, -0.2, 0.5, -0.4 };

        public static string Name(int channel) { return ((char)('A' + channel)).ToString(); }

        /// <summary>Each shape averages 0 over a period, so AC coupling just drops the offset.</summary>
        public static double Value(int channel, double t, ChannelCouplings coupling)
        {
            double phase = t * frequency[channel];
            phase -= Math.Floor(phase);
            double shape;
            switch (channel)
            {
                case 0: shape = Math.Sin(2 * Math.PI * phase); break;
                case 1: shape = phase < 0.5 ? 1 : -1; break;
                case 2: shape = phase < 0.5 ? 4 * phase - 1 : 3 - 4 * phase; break;
                default: shape = 2 * phase - 1; break;
            }
            return amplitude[channel] * shape + (coupling == ChannelCouplings.DC ? offset[channel] : 0);
        }
    }
}

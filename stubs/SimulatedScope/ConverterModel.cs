// Stand-in for scope hardware, which can't be had here: a simulated driver plug-in that XO finds and loads like a real one.
using System;
using System.Collections.Generic;
using SnS.Ranges;
using XO.DeviceModel;


namespace SimulatedScope
{
    /// <summary>An editable copy of a setup; nothing reaches the converter before Commit.</summary>
    internal class ConverterModel : IConverterModel
    {
        private readonly ConverterSetup setup;
        private readonly AcquisitionModel acquisition;
        private readonly ChannelModelCollection channels;
        private readonly TriggerModel trigger;
        private CaptureModes captureMode;

        public ConverterModel(ConverterSetup setup)
        {
            this.setup = setup;
            captureMode = setup.CaptureMode;
            acquisition = new AcquisitionModel(setup.Rate, setup.Count);
            channels = new ChannelModelCollection(Array.ConvertAll(setup.Channels, c => new ChannelModel(c)));
            trigger = new TriggerModel(setup);
        }

        public CaptureModes CaptureMode
        {
            get { return captureMode; }
            set
            {
                if (!IsSupportedCaptureMode(value)) { throw new ArgumentException("Unsupported capture mode " + value + "."); }
                captureMode = value;
            }
        }

        public IAcquisitionModel Acquisition { get { return acquisition; } }
        public IChannelModelCollection Channel { get { return channels; } }
        public ITriggerModel Trigger { get { return trigger; } }

        public bool IsSupportedCaptureMode(CaptureModes mode)
        {
            return mode == CaptureModes.Normal || mode == CaptureModes.Streaming;
        }

        public void Commit()
        {
            lock (setup)
            {
                for (int i = 0; i < setup.Channels.Length; i++)
                {
                    ChannelSetup target = setup.Channels[i];
                    ChannelModel source = channels.Items[i];
                    target.Enabled = source.Enabled;
                    target.Range = new RangeD(source.Range.Low, source.Range.High);
                    target.Coupling = source.Coupling;
                    target.TriggerMode = trigger.Sources[i].TriggerMode;
                }
                setup.Rate = acquisition.Rate;
                setup.Count = acquisition.Count;
                setup.CaptureMode = captureMode;
                setup.TriggerEnabled = trigger.Enabled;
                setup.TriggerSource = trigger.SourceIndex;
            }
        }
    }

    internal class AcquisitionModel : IAcquisitionModel
    {
        private static readonly RangeL countLimits = new RangeL(100, 10000000);
        private static readonly double[] rates = CreateRates(10, 1e8);
        private double rate;
        private long count;

        public AcquisitionModel(double rate, long count) { this.rate = rate; this.count = count; }

        public event EventHandler RateChanged;
        public event EventHandler CountChanged;
        // The limits never change, so there is nothing to raise and no handler to keep.
        public event EventHandler RateLimitsChanged { add { } remove { } }
        public event EventHandler CountLimitsChanged { add { } remove { } }

        /// <summary>Kept within the lowest and highest supported rate.</summary>
        public double Rate
        {
            get { return rate; }
            set
            {
                value = Math.Max(rates[0], Math.Min(rates[rates.Length - 1], value));
                if (value == rate) { return; }
                rate = value;
                if (RateChanged != null) { RateChanged(this, EventArgs.Empty); }
            }
        }

        /// <summary>Kept within CountLimits.</summary>
        public long Count
        {
            get { return count; }
            set
            {
                value = Math.Max(countLimits.Low, Math.Min(countLimits.High, value));
                if (value == count) { return; }
                count = value;
                if (CountChanged != null) { CountChanged(this, EventArgs.Empty); }
            }
        }

        public RangeL CountLimits { get { return countLimits; } }

        public IEnumerable<double> EnumerateRates(double rate, Directions direction, int count)
        {
            List<double> result = new List<double>();
            // A small tolerance lets a rate computed as count / time match the supported rate it
            // stands for.
            if (direction == Directions.Up)
            {
                for (int i = 0; i < rates.Length && result.Count < count; i++)
                {
                    if (rates[i] >= rate * (1 - 1e-9)) { result.Add(rates[i]); }
                }
            }
            else
            {
                for (int i = rates.Length - 1; i >= 0 && result.Count < count; i--)
                {
                    if (rates[i] <= rate * (1 + 1e-9)) { result.Add(rates[i]); }
                }
            }
            return result;
        }

        /// <summary>The 1-2-5 sequence from low to high.</summary>
        private static double[] CreateRates(double low, double high)
        {
            List<double> list = new List<double>();
            for (double decade = low; decade <= high; decade *= 10)
            {
                foreach (double step in new double[] { 1, 2, 5 })
                {
                    double rate = Math.Round(decade * step);
                    if (rate <= high) { list.Add(rate); }
                }
            }
            return list.ToArray();
        }
    }

    internal class ChannelModelCollection : IChannelModelCollection
    {
        private readonly ChannelModel[] items;

        public ChannelModelCollection(ChannelModel[] items) { this.items = items; }

        internal ChannelModel[] Items { get { return items; } }

        public int Count { get { return items.Length; } }
        public int EnabledCount { get { return Array.FindAll(items, c => c.Enabled).Length; } }
        public IConverterChannelModel this[int index] { get { return items[index]; } }
    }

    internal class ChannelModel : IConverterChannelModel
    {
        private static readonly double[] ranges = { 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20 };
        private bool enabled;
        private RangeD range;

        public ChannelModel(ChannelSetup setup)
        {
            enabled = setup.Enabled;
            range = new RangeD(setup.Range.Low, setup.Range.High);
            Coupling = setup.Coupling;
        }

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled) { return; }
                enabled = value;
                if (EnabledChanged != null) { EnabledChanged(this, EventArgs.Empty); }
            }
        }

        public RangeD Range
        {
            get { return range; }
            set
            {
                range = new RangeD(value.Low, value.High);
            }
        }

        public ChannelCouplings Coupling { get; set; }

        public IEnumerable<RangeD> AvailableRanges { get { return Array.ConvertAll(ranges, x => new RangeD(-x, x)); } }
        public IEnumerable<ChannelCouplings> SupportedCouplings { get { return new[] { ChannelCouplings.AC, ChannelCouplings.DC }; } }
    }

    internal class TriggerModel : ITriggerModel
    {
        private readonly TriggerSource[] sources;
        private double autoTrigger;
        private TriggerSource condition;

        public TriggerModel(ConverterSetup setup)
        {
            sources = Array.ConvertAll(setup.Channels, c => new TriggerSource(c.Name, c.TriggerMode));
            Enabled = setup.TriggerEnabled;
            condition = sources[setup.TriggerSource];
        }

        internal TriggerSource[] Sources { get { return sources; } }
        internal int SourceIndex { get { return Array.IndexOf(sources, condition); } }

        public bool Enabled { get; set; }

        /// <summary>Kept within AutoTriggerLimits.</summary>
        public double AutoTrigger
        {
            get { return autoTrigger; }
            set
            {
                RangeD limits = AutoTriggerLimits;
                autoTrigger = Math.Max(limits.Low, Math.Min(limits.High, value));
            }
        }

        public RangeD AutoTriggerLimits { get { return new RangeD(0, 10); } }

        public IEnumerable<ITriggerSource> AvailableSources { get { return Array.AsReadOnly(sources); } }

        /// <summary>One of this model's sources.</summary>
        public ITriggerCondition TriggerCondition
        {
            get { return condition; }
            set { condition = (TriggerSource)value; }
        }
    }

    internal class TriggerSource : ITriggerSourceOneThreshold
    {
        private readonly string name;

        public TriggerSource(string name, TriggerModes mode) { this.name = name; TriggerMode = mode; }

        public TriggerModes TriggerMode { get; set; }

        public override string ToString() { return name; }
    }
}

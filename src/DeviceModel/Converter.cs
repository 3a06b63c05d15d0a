using System;
using System.Collections.Generic;
using SnS.Ranges;
using SnS.Signals;


namespace XO.DeviceModel
{

    public enum CaptureModes
    {
        Normal,
        Streaming
    }

    public enum ChannelCouplings
    {
        AC,
        DC
    }

    public enum Directions
    {
        Up,
        Down
    }

    /// <summary>
    /// A device that captures blocks of samples. Setup holds what the converter runs with; a model
    /// from Setup.CreateModel is edited and reaches the converter only through Commit.
    /// </summary>
    public interface IConverter : IDevice
    {
        IConverterSetup Setup { get; }
        /// <summary>True while the block started by Start is still being captured.</summary>
        bool Busy { get; }
        void Start();
        void Stop();
        /// <summary>One signal per channel, null for a channel that is off.</summary>
        Signal[] GetData();
    }

    public interface IConverterSetup
    {
        IList<IChannelSetup> Channel { get; }
        IAcquisitionSetup Acquisition { get; }
        CaptureModes CaptureMode { get; }
        void Save();
        IConverterModel CreateModel();
    }

    public interface IChannelSetup
    {
        string Name { get; }
        bool Enabled { get; }
        RangeD Range { get; }
    }

    public interface IAcquisitionSetup
    {
        long Count { get; }
        double Rate { get; }
    }

    public interface IConverterModel
    {
        CaptureModes CaptureMode { get; set; }
        bool IsSupportedCaptureMode(CaptureModes mode);
        /// <summary>Copies the model into the converter's setup.</summary>
        void Commit();
        IAcquisitionModel Acquisition { get; }
        IChannelModelCollection Channel { get; }
        /// <summary>Null for a converter that cannot trigger.</summary>
        ITriggerModel Trigger { get; }
    }

    public interface IAcquisitionModel
    {
        double Rate { get; set; }
        long Count { get; set; }
        RangeL CountLimits { get; }
        /// <summary>
        /// Up to count rates that the converter supports, from rate upwards or downwards, nearest
        /// first.
        /// </summary>
        IEnumerable<double> EnumerateRates(double rate, Directions direction, int count);
        event EventHandler RateChanged;
        event EventHandler RateLimitsChanged;
        event EventHandler CountChanged;
        event EventHandler CountLimitsChanged;
    }

    public interface IChannelModelCollection
    {
        int Count { get; }
        int EnabledCount { get; }
        IConverterChannelModel this[int index] { get; }
    }

    public interface IConverterChannelModel
    {
        /// <summary>EnabledChanged is raised only when the value changes.</summary>
        bool Enabled { get; set; }
        RangeD Range { get; set; }
        ChannelCouplings Coupling { get; set; }
        IEnumerable<RangeD> AvailableRanges { get; }
        IEnumerable<ChannelCouplings> SupportedCouplings { get; }
        event EventHandler EnabledChanged;
    }
}

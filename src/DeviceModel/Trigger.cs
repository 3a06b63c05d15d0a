using System.Collections.Generic;
using SnS.Ranges;


namespace XO.DeviceModel
{

    public enum TriggerModes
    {
        Rising,
        Falling
    }

    public interface ITriggerModel
    {
        bool Enabled { get; set; }
        /// <summary>Seconds to wait for an edge before capturing anyway; 0 waits for the edge.</summary>
        double AutoTrigger { get; set; }
        RangeD AutoTriggerLimits { get; }
        IEnumerable<ITriggerSource> AvailableSources { get; }
        ITriggerCondition TriggerCondition { get; set; }
    }

    public interface ITriggerCondition
    {
    }

    /// <summary>A source triggers on its own, so it can be chosen as the trigger condition.</summary>
    public interface ITriggerSource : ITriggerCondition
    {
    }

    public interface ITriggerSourceOneThreshold : ITriggerSource
    {
        TriggerModes TriggerMode { get; set; }
    }
}

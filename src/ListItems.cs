using System.Collections.Generic;
using SnS.Ranges;
using SnS.Units;
using XO.DeviceModel;


namespace XO
{

    /// <summary>
    /// An item of a channel's range list. It equals its own range too, so selecting a RangeD in
    /// the list finds the item that wraps it.
    /// </summary>
    public class VoltageRangeItem
    {
        private readonly RangeD range;

        public VoltageRangeItem(RangeD range)
        {
            this.range = range;
        }

        public static IEnumerable<VoltageRangeItem> Wrap(IEnumerable<RangeD> ranges)
        {
            foreach (RangeD range in ranges)
            {
                yield return new VoltageRangeItem(range);
            }
        }

        public static explicit operator RangeD(VoltageRangeItem item)
        {
            return item.range;
        }

        public static explicit operator VoltageRangeItem(RangeD range)
        {
            return new VoltageRangeItem(range);
        }

        public override bool Equals(object obj)
        {
            VoltageRangeItem item = obj as VoltageRangeItem;
            return range.Equals(item != null ? item.range : obj);
        }

        public override int GetHashCode()
        {
            return range.GetHashCode();
        }

        /// <summary>"±5 V" for a range symmetric about 0, else "-1 V .. 4 V".</summary>
        public override string ToString()
        {
            if (range.Low == -range.High)
            {
                return "±" + StaticUnits.Voltage.ToString(range.High);
            }
            return StaticUnits.Voltage.ToString(range.Low) + " .. " + StaticUnits.Voltage.ToString(range.High);
        }
    }

    /// <summary>An item of a channel's coupling list.</summary>
    public class ChannelCouplingItem
    {
        private readonly ChannelCouplings coupling;

        public ChannelCouplingItem(ChannelCouplings coupling)
        {
            this.coupling = coupling;
        }

        public static IEnumerable<ChannelCouplingItem> Wrap(IEnumerable<ChannelCouplings> couplings)
        {
            foreach (ChannelCouplings coupling in couplings)
            {
                yield return new ChannelCouplingItem(coupling);
            }
        }

        public static explicit operator ChannelCouplings(ChannelCouplingItem item)
        {
            return item.coupling;
        }
    }
}

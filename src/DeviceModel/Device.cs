using System;
using System.Collections.Generic;
using System.Drawing;


namespace XO.DeviceModel
{

    public enum DeviceStates
    {
        Closed,
        Open,
        Connected
    }

    /// <summary>
    /// A unit that a driver found; the device dialog opens it, and whoever does not keep it closes it.
    /// </summary>
    public interface IDevice
    {
        DeviceStates State { get; }
        DeviceInformation DeviceInformation { get; }
        /// <summary>Shown in the device list; may be null.</summary>
        Image Icon { get; }
        void Open();
        void Close();
    }

    public class DeviceInformation
    {
        private string shortName;

        public DeviceInformation(string shortName) { this.shortName = shortName; }

        public string ShortName { get { return shortName; } }
    }

    /// <summary>
    /// Implemented by each driver plug-in; DeviceDriverManager creates every such type through its
    /// public parameterless constructor.
    /// </summary>
    public interface IDeviceEnumerator
    {
        DriverInformation DriverInformation { get; }
        IEnumerable<IDevice> Enumerate();
    }

    public class DriverInformation
    {
        private string name;
        private string vendor;

        public DriverInformation(string name, string vendor)
        {
            this.name = name;
            this.vendor = vendor;
        }

        public string Name { get { return name; } }
        public string Vendor { get { return vendor; } }

        public override string ToString() { return vendor + " " + name; }
    }

    public class DeviceDriverErrorException : Exception
    {
    }

    public class DeviceAbortException : Exception
    {
    }

    public class DeviceDisconnectedException : Exception
    {
        public DeviceDisconnectedException(string message) : base(message) { }
    }
}

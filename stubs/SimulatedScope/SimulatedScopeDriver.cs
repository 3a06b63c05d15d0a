// Stand-in for scope hardware, which can't be had here: a simulated driver plug-in that XO finds and loads like a real one.
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using SnS.Signals;
using XO.DeviceModel;


namespace SimulatedScope
{
    /// <summary>Finds two simulated scopes, a 2-channel and a 4-channel one, new on every call.</summary>
    public class SimulatedScopeEnumerator : IDeviceEnumerator
    {
        private readonly DriverInformation driverInformation = new DriverInformation("Simulated Scope", "XO");

        public SimulatedScopeEnumerator() { }

        public DriverInformation DriverInformation { get { return driverInformation; } }

        public IEnumerable<IDevice> Enumerate()
        {
            return new IDevice[] { new SimulatedConverter(2), new SimulatedConverter(4) };
        }
    }

    /// <summary>
    /// A scope whose inputs carry fixed test signals. Its clock runs from Open, so blocks taken
    /// without a trigger start wherever the signals happen to be.
    /// </summary>
    public class SimulatedConverter : IConverter
    {
        private readonly DeviceInformation deviceInformation;
        private readonly ConverterSetup setup;
        private readonly Stopwatch clock = new Stopwatch();
        private DeviceStates state = DeviceStates.Closed;
        private bool capturing;
        private double blockStart = double.NaN;
        private double blockLength;

        public SimulatedConverter(int channelCount)
        {
            deviceInformation = new DeviceInformation("Simulated " + channelCount + "-channel scope");
            setup = new ConverterSetup(channelCount);
        }

        public DeviceStates State { get { return state; } }
        public DeviceInformation DeviceInformation { get { return deviceInformation; } }
        public Image Icon { get { return null; } }
        public IConverterSetup Setup { get { return setup; } }

        public bool Busy
        {
            get
            {
                lock (setup)
                {
                    CheckOpen();
                    return capturing && Now - blockStart < blockLength;
                }
            }
        }

        private double Now { get { return clock.Elapsed.TotalSeconds; } }

        public void Open()
        {
            lock (setup)
            {
                if (state == DeviceStates.Open) { return; }
                clock.Restart();
                blockStart = double.NaN;
                state = DeviceStates.Open;
            }
        }

        public void Close()
        {
            lock (setup)
            {
                capturing = false;
                clock.Stop();
                state = DeviceStates.Closed;
            }
        }

        public void Start()
        {
            lock (setup)
            {
                CheckOpen();
                blockStart = Now;
                blockLength = setup.Count / setup.Rate;
                capturing = true;
            }
        }

        public void Stop() { lock (setup) { capturing = false; } }

        /// <summary>The block begun by the last Start, or one beginning now if none was started.</summary>
        public Signal[] GetData()
        {
            lock (setup)
            {
                CheckOpen();
                return setup.Generate(double.IsNaN(blockStart) ? Now : blockStart);
            }
        }

        private void CheckOpen()
        {
            if (state != DeviceStates.Open)
            {
                throw new DeviceDisconnectedException(deviceInformation.ShortName + " is not open.");
            }
        }

        public override string ToString() { return deviceInformation.ShortName; }
    }
}

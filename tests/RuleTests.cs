/*
 * These xUnit tests check the rules behind the scope application's features: which timebases are
 * offered, when capture stops, how a missing or disconnected converter is reported, how the driver
 * scan treats bad libraries, how the device dialog behaves, and how ThreadCapture hands out
 * blocks. Each form test runs its body through Ui.Run on a separate STA thread, drives forms with
 * FeatureTests helpers and reads private fields by reflection. Handlers for modal dialogs are
 * registered with Ui.When or Ui.AnswerMessage before the step that opens the dialog, because a
 * modal loop blocks the test body. Tests that rewrite the base folder or swap the static driver
 * list restore them in finally blocks.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using SnS.Signals;
using XO.DeviceModel;
using Xunit;

namespace XO.Tests
{
    /// <summary>The rules, branches and error paths that the features rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TimebasesAreThoseWhoseBestRateGivesACountWithinHalfOfThePreset()
        {
            Ui.Run(() =>
            {
                MainForm form = FeatureTests.Open(FeatureTests.TwoChannels);
                AquisitionSetup[] timebases = FeatureTests.Combo(form, "comboBoxTimebase").Items.Cast<AquisitionSetup>().ToArray();
                // 20000 samples need 200 MS/s over 100 us: the best 100 MS/s gives 10000, 50 % off.
                double[] expected = { 200e-6, 500e-6, 1e-3, 2e-3, 5e-3, 10e-3, 20e-3, 50e-3, 100e-3, 200e-3, 500e-3, 1, 2, 5 };
                // The offered timebases must match this list exactly and in this order.
                Assert.Equal(expected, timebases.Select(t => t.Time));
                // Both bounds are exclusive: 10000 and 30000 would each be 50 % away from the
                // preset of 20000.
                Assert.All(timebases, t => Assert.InRange(t.SampleCount, 10001, 29999));
                // For instance, a rate of 1e8 over 200e-6 s gives 20000 samples. A product just
                // above a whole number is rounded up, so the count never falls short of the time.
                Assert.All(timebases, t => Assert.Equal((long)Math.Ceiling(t.SamplingRate * t.Time), t.SampleCount));
                // The timebase selected when the form opens is shown as "50 ms".
                Assert.Equal("50 ms", FeatureTests.Combo(form, "comboBoxTimebase").Text);
            });
        }

        [Fact]
        public void TurningEveryChannelOffStopsCapture()
        {
            Ui.Run(() =>
            {
                MainForm form = FeatureTests.Open(FeatureTests.TwoChannels);
                FeatureTests.Capture(form);
                // Index 0 of each range combo turns that channel off, so the channels are switched
                // off one at a time.
                FeatureTests.Combo(form, "comboBoxRangeChannelA").SelectedIndex = 0;
                FeatureTests.Combo(form, "comboBoxRangeChannelB").SelectedIndex = 0;
                // Capture stops asynchronously, so messages are pumped until the form's private
                // running flag clears.
                Ui.WaitFor(() => !Ui.Get<bool>(form, "running"));
                Assert.Equal("Stopped", FeatureTests.Status(form));
            });
        }

        [Fact]
        public void CaptureWithoutADeviceAsksForOne()
        {
            string message = null;
            Ui.Run(() =>
            {
                bool cancelled = false;
                // The main form opens the device dialog as soon as it is shown, so this handler
                // must exist before Show. Closing the dialog leaves the form with no device.
                Ui.When<DeviceSelectionForm>(dialog => { dialog.Close(); return cancelled = true; });
                MainForm form = new MainForm();
                form.Show();
                Ui.WaitFor(() => cancelled);
                // The warning is a modal message box, so it is answered by a handler registered
                // before the key press.
                Ui.AnswerMessage(DialogResult.OK, text => message = text);
                FeatureTests.PressSpace(form);
                Assert.False(Ui.Get<bool>(form, "running"));
            });
            // message is set on the form thread; Ui.Run has joined that thread here, so the value
            // can be read.
            Assert.Equal("Please open a Converter first", message);
        }

        [Fact]
        public void DisconnectedConverterStopsCaptureWithAMessage()
        {
            string message = null;
            Ui.Run(() =>
            {
                MainForm form = FeatureTests.Open(FeatureTests.FourChannels);
                FeatureTests.Capture(form);
                Ui.AnswerMessage(DialogResult.OK, text => message = text);
                // Closing the device under a running capture acts as the disconnect.
                Ui.Get<IDevice>(form, "device").Close();
                Ui.WaitFor(() => message != null);
                // After the disconnect the form also drops its converter reference.
                Assert.Null(Ui.Get<IConverter>(form, "converter"));
                Assert.Equal("Stopped", FeatureTests.Status(form));
            });
            Assert.Equal("Converter was disconnected", message);
        }

        [Fact]
        public void DriverScanSkipsLibrariesThatFailToLoadAndTypesThatCannotBeCreated()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string broken = Path.Combine(folder, "Broken.dll");
            string drivers = Path.Combine(folder, "TestDrivers.dll");
            // A text file with a .dll name cannot load as an assembly, and the scan must pass over
            // it.
            File.WriteAllText(broken, "not a library");
            // An interface and an abstract base come before the one driver of the library.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { typeof(IDeviceEnumerator).Assembly.Location }, drivers),
                "using System.Collections.Generic; using XO.DeviceModel;" +
                "public interface IMoreDriver : IDeviceEnumerator { }" +
                "public abstract class DriverBase : IDeviceEnumerator {" +
                "  public DriverInformation DriverInformation { get { return new DriverInformation(\"Test\", \"XO\"); } }" +
                "  public abstract IEnumerable<IDevice> Enumerate(); }" +
                "public class TestDriver : DriverBase { public override IEnumerable<IDevice> Enumerate() { return new IDevice[0]; } }");
            // The library is written beside the tests and references the device model assembly.
            Assert.False(built.Errors.HasErrors);
            try
            {
                DeviceDriverManager.Initialize(folder);
                // Only the two concrete drivers are listed; the interface, the abstract base and
                // Broken.dll add nothing and throw nothing.
                Assert.Equal(new[] { "Simulated Scope", "Test" }, DeviceDriverManager.Driver.Select(driver => driver.DriverInformation.Name).OrderBy(name => name));
            }
            finally
            {
                File.Delete(broken);
                File.Delete(drivers);
                // Scanning again after the files are deleted restores the driver list that later
                // tests expect.
                DeviceDriverManager.Initialize(folder);
            }
        }

        [Fact]
        public void DeviceDialogStaysOpenWithoutChoiceSearchesAgainOnF5AndCancelClosesAll()
        {
            Ui.Run(() =>
            {
                DeviceSelectionForm dialog = new DeviceSelectionForm();
                IDevice[] first = null, second = null;
                int step = 0;
                // The handler works as a small state machine and stays registered for as long as
                // it returns false.
                Ui.When<DeviceSelectionForm>(shown =>
                {
                    ListView list = Ui.Get<ListView>(shown, "listViewDevices");
                    IDevice[] listed = list.Items.Cast<ListViewItem>().Select(item => item.Tag).OfType<IDevice>().ToArray();
                    // A handler call does nothing until a search has listed at least two devices.
                    if (listed.Length < 2) { return false; }
                    switch (step++)
                    {
                        case 0:
                            first = listed;
                            // Select with nothing chosen must leave the dialog open.
                            Ui.Get<Button>(shown, "buttonSelect").PerformClick();
                            return false;
                        case 1:
                            // OnKeyDown is private, so reflection delivers F5 to start a new
                            // search.
                            Ui.Call(shown, "OnKeyDown", new KeyEventArgs(Keys.F5));
                            return false;
                        default:
                            // The handler waits until the list holds new device objects from the
                            // second search.
                            if (listed[0] == first[0]) { return false; }
                            second = listed;
                            Ui.Get<Button>(shown, "buttonCancel").PerformClick();
                            return true;
                    }
                });
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Null(dialog.Device);
                // After Cancel, every device found by either search must be closed.
                Assert.All(first.Concat(second), device => Assert.Equal(DeviceStates.Closed, device.State));
            });
        }

        /// <summary>A driver whose search waits until released; one without information fails its search.</summary>
        class WaitingDriver : IDeviceEnumerator
        {
            readonly DriverInformation information;
            readonly IDevice[] devices;
            /// <summary>
            /// Enumerate blocks until this event is set. It is a manual-reset event, so once set it
            /// stays set.
            /// </summary>
            public readonly ManualResetEvent Release = new ManualResetEvent(false);

            public WaitingDriver(DriverInformation information, params IDevice[] devices)
            {
                this.information = information;
                this.devices = devices;
            }

            public DriverInformation DriverInformation { get { return information; } }

            public IEnumerable<IDevice> Enumerate()
            {
                Release.WaitOne();
                return devices;
            }
        }

        /// <summary>
        /// The private static driver field is replaced with a one-driver array for the body and put
        /// back in finally, even when an assertion fails.
        /// </summary>
        static void WithDriver(IDeviceEnumerator driver, Action body)
        {
            FieldInfo field = typeof(DeviceDriverManager).GetField("driver", BindingFlags.Static | BindingFlags.NonPublic);
            object found = field.GetValue(null);
            field.SetValue(null, new[] { driver });
            try { body(); }
            finally { field.SetValue(null, found); }
        }

        [Fact]
        public void DeviceDialogStaysOpenOnAFailedSearchAndClosesWhatALateSearchFinds()
        {
            Ui.Run(() =>
            {
                // Release is never set for this driver. The dialog still shows one entry, and the
                // test expects Select to refuse that entry.
                WithDriver(new WaitingDriver(null), () =>
                {
                    DeviceSelectionForm dialog = new DeviceSelectionForm();
                    dialog.Show();
                    ListView list = Ui.Get<ListView>(dialog, "listViewDevices");
                    Ui.WaitFor(() => list.Items.Count == 1);
                    list.Items[0].Selected = true;
                    Ui.Get<Button>(dialog, "buttonSelect").PerformClick();
                    // The dialog stays open and has no device.
                    Assert.True(dialog.Visible);
                    Assert.Null(dialog.Device);
                    dialog.Close();
                });

                // A real simulated device stands in as the result of the late search.
                IDevice late = Ui.Drivers[0].Enumerate().First();
                WaitingDriver slow = new WaitingDriver(new DriverInformation("Slow", "XO"), late);
                WithDriver(slow, () =>
                {
                    DeviceSelectionForm dialog = new DeviceSelectionForm();
                    // The dialog is closed as soon as it is shown, while the slow search is still
                    // blocked.
                    Ui.When<DeviceSelectionForm>(shown => { shown.Close(); return true; });
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                    // The search is released only after the dialog has closed, so its result
                    // arrives late.
                    slow.Release.Set();
                    // The dialog clears deviceEnumeratorResult once it has handled the finished
                    // search.
                    Ui.WaitFor(() => Ui.Get<IAsyncResult>(dialog, "deviceEnumeratorResult") == null);
                    Assert.Equal(DeviceStates.Closed, late.State);
                });
            });
        }

        [Fact]
        public void ThreadCaptureHandsEachBlockOnceRefusesASecondStartAndStopsAHeldWorker()
        {
            // The first driver is the simulated one, and its first device is used as a converter.
            IConverter converter = (IConverter)Ui.Drivers[0].Enumerate().First();
            converter.Open();
            IConverterModel model = converter.Setup.CreateModel();
            // Each captured block holds 1000 samples per signal.
            model.Acquisition.Count = 1000;
            ThreadCapture capture = new ThreadCapture();
            capture.Converter = converter;
            capture.Model = model;
            ManualResetEvent data = new ManualResetEvent(false);
            capture.Data += (sender, args) => data.Set();
            capture.Start();
            try
            {
                Assert.True(data.WaitOne(5000));
                // The event is reset before the block is taken, so the next signal can only come
                // from a newer block.
                data.Reset();
                Signal[] block = capture.GetData();
                Assert.Equal(1000, block[0].Length);
                // A second Start while the worker is running must throw.
                Assert.Throws<InvalidOperationException>(() => capture.Start());
                // Taking a block lets the worker capture the next one, which is a new block.
                Assert.True(data.WaitOne(5000));
                Signal[] next = capture.GetData();
                Assert.NotNull(next);
                Assert.NotSame(block, next);
            }
            finally { capture.Stop(); }
            // Stop leaves the converter free.
            Assert.False(converter.Busy);
            capture.GetData();
            // A block left from before Stop can be taken once; after that GetData returns null.
            Assert.Null(capture.GetData());

            // Stop aborts a worker that a Data handler holds too long, and the worker ends without an error.
            capture.Data += (sender, args) => Thread.Sleep(5000);
            data.Reset();
            capture.Start();
            Assert.True(data.WaitOne(5000));
            // Stop is called while the worker sits inside the sleeping handler.
            capture.Stop();
            converter.Close();
        }
    }
}

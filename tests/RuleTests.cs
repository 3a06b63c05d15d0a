using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SnS.Signals;
using XO.DeviceModel;
using Xunit;

namespace XO.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TimebasesAreThoseWhoseBestRateGivesACountWithinHalfOfThePreset()
        {
            Ui.Run(() =>
            {
                MainForm form = JobTests.Open(JobTests.TwoChannels);
                AquisitionSetup[] timebases = JobTests.Combo(form, "comboBoxTimebase").Items.Cast<AquisitionSetup>().ToArray();
                // 20000 samples need 200 MS/s over 100 us: the best 100 MS/s gives 10000, 50 % off.
                double[] expected = { 200e-6, 500e-6, 1e-3, 2e-3, 5e-3, 10e-3, 20e-3, 50e-3, 100e-3, 200e-3, 500e-3, 1, 2, 5 };
                Assert.Equal(expected, timebases.Select(t => t.Time));
                Assert.All(timebases, t => Assert.InRange(t.SampleCount, 10001, 29999));
                Assert.All(timebases, t => Assert.Equal((long)Math.Ceiling(t.SamplingRate * t.Time), t.SampleCount));
                Assert.Equal("50 ms", JobTests.Combo(form, "comboBoxTimebase").Text);
            });
        }

        [Fact]
        public void TurningEveryChannelOffStopsCapture()
        {
            Ui.Run(() =>
            {
                MainForm form = JobTests.Open(JobTests.TwoChannels);
                JobTests.Capture(form);
                JobTests.Combo(form, "comboBoxRangeChannelA").SelectedIndex = 0;
                JobTests.Combo(form, "comboBoxRangeChannelB").SelectedIndex = 0;
                Ui.WaitFor(() => !Ui.Get<bool>(form, "running"));
                Assert.Equal("Stopped", JobTests.Status(form));
            });
        }

        [Fact]
        public void CaptureWithoutADeviceAsksForOne()
        {
            string message = null;
            Ui.Run(() =>
            {
                bool cancelled = false;
                Ui.When<DeviceSelectionForm>(dialog => { dialog.Close(); return cancelled = true; });
                MainForm form = new MainForm();
                form.Show();
                Ui.WaitFor(() => cancelled);
                Ui.AnswerMessage(DialogResult.OK, text => message = text);
                JobTests.PressSpace(form);
                Assert.False(Ui.Get<bool>(form, "running"));
            });
            Assert.Equal("Please open a Converter first", message);
        }

        [Fact]
        public void DisconnectedConverterStopsCaptureWithAMessage()
        {
            string message = null;
            Ui.Run(() =>
            {
                MainForm form = JobTests.Open(JobTests.FourChannels);
                JobTests.Capture(form);
                Ui.AnswerMessage(DialogResult.OK, text => message = text);
                Ui.Get<IDevice>(form, "device").Close();
                Ui.WaitFor(() => message != null);
                Assert.Null(Ui.Get<IConverter>(form, "converter"));
                Assert.Equal("Stopped", JobTests.Status(form));
            });
            Assert.Equal("Converter was disconnected", message);
        }

        [Fact]
        public void DriverLibraryThatFailsToLoadIsSkipped()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string broken = Path.Combine(folder, "Broken.dll");
            File.WriteAllText(broken, "not a library");
            try
            {
                DeviceDriverManager.Initialize(folder);
                Assert.Equal("Simulated Scope", DeviceDriverManager.Driver.Single().DriverInformation.Name);
            }
            finally { File.Delete(broken); }
        }

        [Fact]
        public void DeviceDialogStaysOpenWithoutChoiceSearchesAgainOnF5AndCancelClosesAll()
        {
            Ui.Run(() =>
            {
                DeviceSelectionForm dialog = new DeviceSelectionForm();
                IDevice[] first = null, second = null;
                int step = 0;
                Ui.When<DeviceSelectionForm>(shown =>
                {
                    ListView list = Ui.Get<ListView>(shown, "listViewDevices");
                    IDevice[] listed = list.Items.Cast<ListViewItem>().Select(item => item.Tag).OfType<IDevice>().ToArray();
                    if (listed.Length < 2) { return false; }
                    switch (step++)
                    {
                        case 0:
                            first = listed;
                            Ui.Get<Button>(shown, "buttonSelect").PerformClick();
                            return false;
                        case 1:
                            Ui.Call(shown, "OnKeyDown", new KeyEventArgs(Keys.F5));
                            return false;
                        default:
                            if (listed[0] == first[0]) { return false; }
                            second = listed;
                            Ui.Get<Button>(shown, "buttonCancel").PerformClick();
                            return true;
                    }
                });
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Null(dialog.Device);
                Assert.All(first.Concat(second), device => Assert.Equal(DeviceStates.Closed, device.State));
            });
        }

        [Fact]
        public void ThreadCaptureHandsEachBlockOnceAndRefusesASecondStart()
        {
            IConverter converter = (IConverter)Ui.Drivers[0].Enumerate().First();
            converter.Open();
            IConverterModel model = converter.Setup.CreateModel();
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
                data.Reset();
                Signal[] block = capture.GetData();
                Assert.Equal(1000, block[0].Length);
                Assert.Throws<InvalidOperationException>(() => capture.Start());
                // Taking a block lets the worker capture the next one, which is a new block.
                Assert.True(data.WaitOne(5000));
                Signal[] next = capture.GetData();
                Assert.NotNull(next);
                Assert.NotSame(block, next);
            }
            finally { capture.Stop(); }
            Assert.False(converter.Busy);
            capture.GetData();
            Assert.Null(capture.GetData());
            converter.Close();
        }
    }
}

/*
 * Feature tests that drive MainForm and its dialogs through private controls and handlers, which
 * they look up by name, and then assert on the device, model and SignalView state those leave
 * behind. Open creates a MainForm, after first registering a handler that picks a device in the
 * device dialog, and returns once the form's converter field is set; most tests start from it.
 * Capture presses Space only when the running field is false, clears the view and waits for
 * channel A or B to hold a signal again. Because of this, the four signals it returns belong to a
 * block drawn after the call. Each test body is passed to Ui.Run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SnS.Controls;
using SnS.Ranges;
using SnS.Signals;
using XO.DeviceModel;
using Xunit;

namespace XO.Tests
{
    /// <summary>One test a feature, run through the forms as the program joins them.</summary>
    public class FeatureTests
    {
        /// <summary>
        /// Indices into the device dialog's list. The tests expect index 0 to be a device with
        /// channels A and B only, and index 1 a device with four channels.
        /// </summary>
        internal const int TwoChannels = 0, FourChannels = 1;

        /// <summary>Shows MainForm, which opens the device dialog by itself, and chooses a device.</summary>
        internal static MainForm Open(int device)
        {
            // The handler is registered before the form is created, so that it is already in place
            // when the dialog opens.
            Ui.When<DeviceSelectionForm>(dialog => Choose(dialog, device));
            MainForm form = new MainForm();
            form.Show();
            // Returns only after the form's private converter field is set, so callers can read
            // the chosen device from it.
            Ui.WaitFor(() => Ui.Get<IConverter>(form, "converter") != null);
            return form;
        }

        /// <summary>
        /// Selects nothing and returns false while the list holds fewer than two items. With two or
        /// more items, it selects the item at index device, clicks the select button and returns
        /// true.
        /// </summary>
        static bool Choose(DeviceSelectionForm dialog, int device)
        {
            ListView list = Ui.Get<ListView>(dialog, "listViewDevices");
            if (list.Items.Count < 2) { return false; }
            list.Items[device].Selected = true;
            Ui.Get<Button>(dialog, "buttonSelect").PerformClick();
            return true;
        }

        internal static void PressSpace(MainForm form)
        {
            // Calls the form's protected OnKeyDown by name with a Space key. The same call starts
            // capture and stops it again, as the status text changing from Capturing to Stopped
            // shows.
            Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Space));
        }

        static SignalView View(MainForm form)
        {
            return Ui.Get<SignalView>(form, "signalView");
        }

        internal static ToolStripComboBox Combo(MainForm form, string name)
        {
            return Ui.Get<ToolStripComboBox>(form, name);
        }

        internal static string Status(MainForm form)
        {
            return Ui.Get<ToolStripStatusLabel>(form, "labelMessage").Text;
        }

        /// <summary>Starts capture and waits for the next block drawn in the view.</summary>
        internal static Signal[] Capture(MainForm form)
        {
            // The signals are read from the view, not from the device, so the test checks what the
            // form actually assigned for drawing.
            SignalView view = View(form);
            // Space toggles capture, so it is pressed only when running is false; pressing it
            // while running would stop capture instead.
            if (!Ui.Get<bool>(form, "running")) { PressSpace(form); }
            // Clearing first means the wait below can only end on a block assigned after this
            // point, not on one that was already shown.
            view.ClearSignals();
            // Channel A or B is checked because channel A may be switched off, as in the range
            // test.
            Ui.WaitFor(() => view.Channel[0].Signal != null || view.Channel[1].Signal != null);
            // Reads view channels 0 to 3, so a channel that is off gives null in its place, as
            // drawn[0] does in the range test.
            return Enumerable.Range(0, 4).Select(i => view.Channel[i].Signal).ToArray();
        }

        [Fact]
        public void StartShowsTitledWindowAndOpensDeviceDialog()
        {
            // Filled in from inside the dialog handler and checked only after Ui.Run returns.
            string title = null;
            Ui.Run(() =>
            {
                Ui.When<DeviceSelectionForm>(dialog =>
                {
                    // The title is read while the device dialog is still up, which shows that the
                    // main window exists and is titled before any device is chosen.
                    title = Application.OpenForms.OfType<MainForm>().Single().Text;
                    // The dialog is closed without a choice, and the MainForm handler then closes
                    // the main window so that the program started below ends.
                    dialog.Close();
                    Ui.When<MainForm>(form => { form.Close(); return true; });
                    return true;
                });
                // Program.Main is static and not public, so it is found by reflection with the
                // NonPublic flag and invoked with no arguments.
                typeof(MainForm).Assembly.GetType("XO.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            });
            Assert.Equal("XO 1.0", title);
        }

        [Fact]
        public void DeviceDialogListsFoundDevicesAndKeepsOnlyTheChosenOneOpen()
        {
            Ui.Run(() =>
            {
                IDevice[] listed = null;
                string status = null;
                Ui.When<DeviceSelectionForm>(dialog =>
                {
                    ListView list = Ui.Get<ListView>(dialog, "listViewDevices");
                    // Returns false until both devices are listed, so the status label is read
                    // only after the search is complete.
                    if (list.Items.Count < 2) { return false; }
                    status = Ui.Get<Label>(dialog, "labelStatus").Text;
                    listed = list.Items.Cast<ListViewItem>().Select(item => (IDevice)item.Tag).ToArray();
                    // Every listed device is expected to be open while the dialog is showing.
                    Assert.All(listed, device => Assert.Equal(DeviceStates.Open, device.State));
                    list.Items[FourChannels].Selected = true;
                    // Chooses the device by invoking the double-click handler by name with a null
                    // sender and null args, instead of using the select button as Choose does.
                    Ui.Call(dialog, "listViewDevices_MouseDoubleClick", null, null);
                    return true;
                });
                MainForm form = new MainForm();
                form.Show();
                Ui.WaitFor(() => Ui.Get<IConverter>(form, "converter") != null);
                // After the choice, the form's converter is the same object as the chosen item's
                // Tag. That device stays open and the other one is closed.
                Assert.Equal("Found 2 devices.", status);
                Assert.Same(listed[FourChannels], Ui.Get<IConverter>(form, "converter"));
                Assert.Equal(DeviceStates.Open, listed[FourChannels].State);
                Assert.Equal(DeviceStates.Closed, listed[TwoChannels].State);
            });
        }

        [Fact]
        public void EnumerateAsksFirstThenChoosesAnotherDevice()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(TwoChannels);
                IConverter first = Ui.Get<IConverter>(form, "converter");
                string question = null;
                // Answers the next message box with Yes and keeps its text, so the question about
                // the already open device can be checked.
                Ui.AnswerMessage(DialogResult.Yes, text => question = text);
                Ui.When<DeviceSelectionForm>(dialog => Choose(dialog, FourChannels));
                // With a device open, enumerating asks first. After Yes, the old device is closed
                // and the handler picks the four-channel one.
                Ui.Get<ToolStripMenuItem>(form, "menuDeviceEnumerate").PerformClick();
                Assert.StartsWith("A device is already open.", question);
                Assert.Equal(DeviceStates.Closed, first.State);
                // The new setup has four channels, and the range and coupling combos for C and D
                // are shown and filled.
                Assert.Equal(4, Ui.Get<IConverter>(form, "converter").Setup.Channel.Count);
                Assert.All(new[] { "comboBoxRangeChannelC", "comboBoxCouplingChannelC", "comboBoxRangeChannelD", "comboBoxCouplingChannelD" },
                    name => Assert.True(Combo(form, name).Available && Combo(form, name).Items.Count > 0));

                // Cancelling the dialog keeps the device, which is open again.
                IConverter second = Ui.Get<IConverter>(form, "converter");
                Ui.AnswerMessage(DialogResult.Yes, text => { });
                Ui.When<DeviceSelectionForm>(dialog =>
                {
                    // Waits for both items before closing the dialog, so the cancel happens after
                    // the devices were listed.
                    if (Ui.Get<ListView>(dialog, "listViewDevices").Items.Count < 2) { return false; }
                    dialog.Close();
                    return true;
                });
                Ui.Get<ToolStripMenuItem>(form, "menuDeviceEnumerate").PerformClick();
                // The converter is still the very same object as before the cancel.
                Assert.Same(second, Ui.Get<IConverter>(form, "converter"));
                Assert.Equal(DeviceStates.Open, second.State);
            });
        }

        [Fact]
        public void DeviceSetUpFillsToolbarsForTheChannelsThatExist()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(TwoChannels);
                // With the two-channel device, only the controls for A and B are available.
                Assert.True(Combo(form, "comboBoxRangeChannelB").Available);
                Assert.False(Combo(form, "comboBoxRangeChannelC").Available);
                Assert.False(Combo(form, "comboBoxCouplingChannelD").Available);

                ToolStripComboBox range = Combo(form, "comboBoxRangeChannelA");
                // The range list starts with Off and holds ten items. The selected item converts
                // through VoltageRangeItem to [-5, 5] and shows as ±5 V.
                Assert.Equal("Off", range.Items[0]);
                Assert.Equal(10, range.Items.Count);
                Assert.Equal(new RangeD(-5, 5), (RangeD)(VoltageRangeItem)range.SelectedItem);
                Assert.Equal("±5 V", range.Text);
                // Coupling offers AC then DC, with DC selected. The count combo starts at Normal,
                // and the timebase combo has a selection.
                Assert.Equal(new object[] { ChannelCouplings.AC, ChannelCouplings.DC }, Combo(form, "comboBoxCouplingChannelA").Items.Cast<object>());
                Assert.Equal(ChannelCouplings.DC, Combo(form, "comboBoxCouplingChannelB").SelectedItem);
                Assert.Equal(MainForm.CountSettings.Normal, Combo(form, "comboBoxCount").SelectedItem);
                Assert.NotEqual(-1, Combo(form, "comboBoxTimebase").SelectedIndex);
                Assert.True(Ui.Get<ToolStrip>(form, "toolStripBasicTriggering").Visible);
                // The trigger modes appear in this order, and the sources are only A and B for two
                // channels.
                Assert.Equal(new object[] { TriggerModes.None, TriggerModes.Auto, TriggerModes.Repeat, TriggerModes.Single }, Combo(form, "comboBoxBasicTriggeringMode").Items.Cast<object>());
                Assert.Equal(new[] { "A", "B" }, Combo(form, "comboBoxBasicTriggeringSource").Items.Cast<object>().Select(item => item.ToString()));
            });
        }

        [Fact]
        public void SpaceStartsCaptureThatIsDrawnAndStopsIt()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(FourChannels);
                Signal[] drawn = Capture(form);
                Assert.Equal("Capturing", Status(form));
                Assert.All(drawn, Assert.NotNull);
                // Channel A holds exactly as many samples as the setup's acquisition count.
                Assert.Equal(Ui.Get<IConverter>(form, "converter").Setup.Acquisition.Count, drawn[0].Length);
                PressSpace(form);
                // The second Space stops capture: the status reads Stopped and the converter is no
                // longer busy.
                Assert.Equal("Stopped", Status(form));
                Assert.False(Ui.Get<IConverter>(form, "converter").Busy);
            });
        }

        [Fact]
        public void ChannelRangeOffDisablesChannelAndRangeClipsIt()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(FourChannels);
                SignalView view = View(form);
                // Index 0 is the Off item. It hides the first Y axis, and channel A then captures
                // no signal.
                Combo(form, "comboBoxRangeChannelA").SelectedIndex = 0;
                // Choosing the ±1 range gives channel B the Y range [-1, 1] in the view before any
                // capture takes place.
                Combo(form, "comboBoxRangeChannelB").SelectedItem = new RangeD(-1, 1);
                Assert.False(view.AxesY[0].Visible);
                Assert.Equal(new RangeD(-1, 1), view.Channel[1].RangeY);
                Signal[] drawn = Capture(form);
                Assert.Null(drawn[0]);
                // Channel B's samples are expected to reach exactly -1 and never pass 1, which is
                // the clipping named in the test.
                double[] b = Samples(drawn[1]);
                Assert.Equal(-1, b.Min());
                Assert.True(b.Max() <= 1);
            });
        }

        [Fact]
        public void AcCouplingRemovesTheOffset()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(FourChannels);
                // Mean of channel C over one block under the starting DC coupling.
                double dc = Samples(Capture(form)[2]).Average();
                Combo(form, "comboBoxCouplingChannelC").SelectedItem = ChannelCouplings.AC;
                double ac = Samples(Capture(form)[2]).Average();
                // Switching to AC should lower the mean by 0.4 to 0.6 and leave it within 0.1 of
                // zero.
                Assert.InRange(dc - ac, 0.4, 0.6);
                Assert.InRange(ac, -0.1, 0.1);
            });
        }

        [Fact]
        public void TimebaseAndTypedCountSetRateCountAndView()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(TwoChannels);
                IConverterModel model = Ui.Get<IConverterModel>(form, "converterModel");
                ToolStripComboBox timebase = Combo(form, "comboBoxTimebase");
                // Choosing the first timebase item copies its rate and count into the model. The
                // view's X range then ends at count / rate seconds, compared to 9 decimal places.
                timebase.SelectedIndex = 0;
                AquisitionSetup chosen = (AquisitionSetup)timebase.SelectedItem;
                Assert.Equal(chosen.SamplingRate, model.Acquisition.Rate);
                Assert.Equal(chosen.SampleCount, model.Acquisition.Count);
                Assert.Equal(chosen.SampleCount / chosen.SamplingRate, View(form).RangeX.High, 9);

                ToolStripComboBox count = Combo(form, "comboBoxCount");
                // Types the text into the count box and sends Return to the inner ComboBox's
                // OnKeyDown, then returns the count the model holds afterwards.
                Func<string, long> type = text =>
                {
                    count.Text = text;
                    Ui.Call(count.ComboBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    return model.Acquisition.Count;
                };
                // The X range follows a typed count at the same rate: 5000 samples end at 5000 /
                // rate seconds.
                Assert.Equal(5000, type("5000"));
                Assert.Equal(5000 / chosen.SamplingRate, View(form).RangeX.High, 9);
                // Prefixed counts are read exactly: 20k gives 20000 and 2.01M gives 2010000.
                Assert.Equal(20000, type("20k"));
                Assert.Equal(2010000, type("2.01M"));
                string message = null;
                // Answers the next message box with OK and keeps its text.
                Ui.AnswerMessage(DialogResult.OK, text => message = text);
                // 50 is below the minimum, so the count becomes 100 and the message says so.
                Assert.Equal(100, type("50"));
                Assert.Equal("Minimum count is 100.", message);
                // Text that is not a number keeps the count at 100, and the box shows 100 again.
                Assert.Equal(100, type("abc"));
                Assert.Equal("100", count.Text);
            });
        }

        [Fact]
        public void TriggeringToolbarSetsTheTriggerModel()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(FourChannels);
                ITriggerModel trigger = Ui.Get<IConverterModel>(form, "converterModel").Trigger;
                ToolStripComboBox mode = Combo(form, "comboBoxBasicTriggeringMode");
                // Auto enables the trigger with an auto-trigger value of 0.3, Single sets that
                // value to 0, and None disables the trigger.
                mode.SelectedItem = TriggerModes.Auto;
                Assert.True(trigger.Enabled);
                Assert.Equal(0.3, trigger.AutoTrigger);
                mode.SelectedItem = TriggerModes.Single;
                Assert.Equal(0.0, trigger.AutoTrigger);
                mode.SelectedItem = TriggerModes.None;
                Assert.False(trigger.Enabled);

                // Index 2 is source C on the four-channel device, and the trigger condition then
                // prints as C.
                Combo(form, "comboBoxBasicTriggeringSource").SelectedIndex = 2;
                Assert.Equal("C", trigger.TriggerCondition.ToString());
                // The qualified XO.DeviceModel.TriggerModes holds Falling, an enum distinct from
                // the unqualified TriggerModes of the mode combo. After the change, every
                // available source uses that direction.
                Combo(form, "comboBoxBasicTriggeringDirection").SelectedItem = XO.DeviceModel.TriggerModes.Falling;
                Assert.All(trigger.AvailableSources, source => Assert.Equal(XO.DeviceModel.TriggerModes.Falling, ((ITriggerSourceOneThreshold)source).TriggerMode));
            });
        }

        [Fact]
        public void ZoomSignalFitsTheTraceAndZoomFullShowsTheSetup()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(TwoChannels);
                Signal[] drawn = Capture(form);
                // Capture is stopped before zooming, so no later block replaces the one the checks
                // compare against.
                PressSpace(form);
                SignalView view = View(form);
                Ui.Get<ToolStripMenuItem>(form, "menuSignalViewZoomSignal").PerformClick();
                // Zoom signal fits channel A's Y range to the smallest and largest sample of the
                // block.
                Assert.Equal(new RangeD(Samples(drawn[0]).Min(), Samples(drawn[0]).Max()), view.Channel[0].RangeY);

                Ui.Get<ToolStripMenuItem>(form, "menuSignalViewZoomFull").PerformClick();
                IConverterSetup setup = Ui.Get<IConverter>(form, "converter").Setup;
                // Zoom full sets X to run from 0 to count / rate, and sets Y back to ±5, the range
                // selected at set-up.
                Assert.Equal(new RangeD(0, setup.Acquisition.Count / setup.Acquisition.Rate), view.RangeX);
                Assert.Equal(new RangeD(-5, 5), view.Channel[0].RangeY);
            });
        }

        [Fact]
        public void HelpAboutShowsTheAboutDialog()
        {
            // Set in the AboutForm handler and checked after Ui.Run returns.
            bool shown = false;
            Ui.Run(() =>
            {
                MainForm form = Open(TwoChannels);
                Ui.When<AboutForm>(about => { shown = true; about.Close(); return true; });
                Ui.Get<ToolStripMenuItem>(form, "menuHelpAbout").PerformClick();
            });
            Assert.True(shown);
        }

        [Fact]
        public void ClosingTheWindowStopsCaptureAndClosesTheDevice()
        {
            Ui.Run(() =>
            {
                MainForm form = Open(FourChannels);
                IConverter converter = Ui.Get<IConverter>(form, "converter");
                Capture(form);
                // Closing during capture leaves running false and the converter closed.
                form.Close();
                Assert.False(Ui.Get<bool>(form, "running"));
                Assert.Equal(DeviceStates.Closed, converter.State);
            });
        }

        /// <summary>
        /// Copies every sample of a signal into an array, so that LINQ Min, Max and Average can be
        /// applied to it.
        /// </summary>
        static double[] Samples(Signal signal)
        {
            return Enumerable.Range(0, signal.Length).Select(i => signal[i]).ToArray();
        }
    }
}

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
    /// <summary>One test a job, through the forms as the program joins them.</summary>
    public class JobTests
    {
        const int TwoChannels = 0, FourChannels = 1;

        /// <summary>Shows MainForm, which opens the device dialog by itself, and chooses a device.</summary>
        static MainForm Open(int device)
        {
            Ui.When<DeviceSelectionForm>(dialog => Choose(dialog, device));
            MainForm form = new MainForm();
            form.Show();
            Ui.WaitFor(() => Ui.Get<IConverter>(form, "converter") != null);
            return form;
        }

        static bool Choose(DeviceSelectionForm dialog, int device)
        {
            ListView list = Ui.Get<ListView>(dialog, "listViewDevices");
            if (list.Items.Count < 2) { return false; }
            list.Items[device].Selected = true;
            Ui.Get<Button>(dialog, "buttonSelect").PerformClick();
            return true;
        }

        static void PressSpace(MainForm form)
        {
            Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Space));
        }

        static SignalView View(MainForm form)
        {
            return Ui.Get<SignalView>(form, "signalView");
        }

        static ToolStripComboBox Combo(MainForm form, string name)
        {
            return Ui.Get<ToolStripComboBox>(form, name);
        }

        static string Status(MainForm form)
        {
            return Ui.Get<ToolStripStatusLabel>(form, "labelMessage").Text;
        }

        /// <summary>Starts capture and waits for the next block drawn in the view.</summary>
        static Signal[] Capture(MainForm form)
        {
            SignalView view = View(form);
            if (!Ui.Get<bool>(form, "running")) { PressSpace(form); }
            view.ClearSignals();
            Ui.WaitFor(() => view.Channel[0].Signal != null || view.Channel[1].Signal != null);
            return Enumerable.Range(0, 4).Select(i => view.Channel[i].Signal).ToArray();
        }

        [Fact]
        public void StartShowsTitledWindowAndOpensDeviceDialog()
        {
            string title = null;
            Ui.Run(() =>
            {
                Ui.When<DeviceSelectionForm>(dialog =>
                {
                    title = Application.OpenForms.OfType<MainForm>().Single().Text;
                    dialog.Close();
                    Ui.When<MainForm>(form => { form.Close(); return true; });
                    return true;
                });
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
                    if (list.Items.Count < 2) { return false; }
                    status = Ui.Get<Label>(dialog, "labelStatus").Text;
                    listed = list.Items.Cast<ListViewItem>().Select(item => (IDevice)item.Tag).ToArray();
                    Assert.All(listed, device => Assert.Equal(DeviceStates.Open, device.State));
                    list.Items[FourChannels].Selected = true;
                    Ui.Call(dialog, "listViewDevices_MouseDoubleClick", null, null);
                    return true;
                });
                MainForm form = new MainForm();
                form.Show();
                Ui.WaitFor(() => Ui.Get<IConverter>(form, "converter") != null);
                Assert.Equal("Found 2 devices.", status);
                Assert.Same(listed[FourChannels], Ui.Get<IConverter>(form, "converter"));
                Assert.Equal(DeviceStates.Open, listed[FourChannels].State);
                Assert.Equal(DeviceStates.Closed, listed[TwoChannels].State);
            });
        }
    }
}

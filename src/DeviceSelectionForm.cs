/*
 * Modal dialog that lists the devices the loaded drivers can find and lets the user pick one.
 * OnShown loads drivers through DeviceDriverManager if needed. UpdateDeviceListView then closes
 * the listed devices and starts DoDeviceEnumeration on a worker thread through the delegate's
 * BeginInvoke. OnDeviceEnumerationComplete returns to the UI thread, opens each found device and
 * fills the list, each item's Tag holding its device. MakeSelection stores the chosen device in
 * Device and closes the dialog; OnClosed then closes every listed device except that one, so the
 * caller receives it still open.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SnS;
using SnS.Controls;
using SnS.Signals;
using XO.DeviceModel;


namespace XO
{
	public partial class DeviceSelectionForm : Form
	{
        /// <summary>
        /// Signature of the search run off the UI thread; being a delegate type, it can be started
        /// with BeginInvoke and finished with EndInvoke.
        /// </summary>
        private delegate T[] EnumeratorDelegate<T>(IEnumerable<IDeviceEnumerator> deviceEnumerators, StringDelegate updateStatus);

        #region Constants
        const string strEnumerationInProgress = "Searching...";
        /// <summary>
        /// Text of the list item shown when the search or opening a device throws; that item's Tag
        /// holds the exception.
        /// </summary>
        const string strExceptionDuringEnumeration = "{Exception thrown}";

        #endregion

        #region Properties
        #region Device
        /// <summary>
        /// Gets the selected analysis device.
        /// </summary>
        /// <value>The selected <see cref="Device"/>, which may be null.</value>
        public IDevice Device { get { return device; } }
        #endregion
        #endregion

        #region Construction/Deconstruction
        public DeviceSelectionForm()
        {
            Trace.TraceInformation("new DeviceSelectionForm()");
            this.KeyPreview = true;
            InitializeComponent();
            deviceEnumerator = DoDeviceEnumeration;
        }
        #endregion

        #region Core Functionality
        List<IDeviceEnumerator> deviceEnumerators;
        /// <summary>
        /// Bound to DoDeviceEnumeration in the constructor and reused for every search, so
        /// EndInvoke is called on the same delegate that began the search.
        /// </summary>
        EnumeratorDelegate<IDevice> deviceEnumerator;
        /// <summary>
        /// Non-null while a search is running; BeginDeviceEnumeration starts no other until
        /// OnDeviceEnumerationComplete clears it.
        /// </summary>
        IAsyncResult deviceEnumeratorResult;
        /// <summary>
        /// Stays null until MakeSelection succeeds; OnClosed keeps this one device open.
        /// </summary>
        IDevice device;

        /// <summary>
        /// Static and run on a pool thread, so it touches no controls and reports progress only
        /// through updateStatus. Drivers are asked in order; one that throws is logged and skipped,
        /// and devices found by the others are kept.
        /// </summary>
        static IDevice[] DoDeviceEnumeration(IEnumerable<IDeviceEnumerator> deviceEnumerators, StringDelegate updateStatus)
        {
            Trace.TraceInformation("DeviceSelectionForm.DoDeviceEnumeration(" + ArrayTools.ToString(deviceEnumerators, 10) + ")");
            List<IDevice> devices = new List<IDevice>();

            foreach (IDeviceEnumerator e in deviceEnumerators)
            {
                Trace.TraceInformation("DeviceSelectionForm.DoDeviceEnumeration: Enumerator: " + e.ToString());
                try
                {
                    updateStatus(string.Format("Searching for {0} devices.", e.DriverInformation.Name));
                    devices.AddRange(e.Enumerate());
                    Trace.TraceInformation("DeviceSelectionForm.DoDeviceEnumeration: Enumerated: " + ArrayTools.ToString(devices));
                }
                catch (NotImplementedException)
                {
                    Trace.TraceWarning("DeviceSelectionForm.DoDeviceEnumeration: Enumeration of " + e.DriverInformation.Vendor + " units is not implemented.");
                }
                catch (DeviceDriverErrorException ex)
                {
                    Trace.TraceWarning("DeviceSelectionForm.DoDeviceEnumeration: Exception while enumerating " + e.DriverInformation.Vendor + " units.");
                    Trace.TraceWarning(ex.ToString());
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("DeviceSelectionForm.DoDeviceEnumeration: Exception while enumerating " + e.DriverInformation.Vendor + " units.");
                    Trace.TraceWarning(ex.ToString());
                }
            }

            // Final status by count: 0 gives "Done. Could not find any devices.", 1 gives "Found 1
            // device.", 3 gives "Found 3 devices."
            if (devices.Count == 0)
            {
                updateStatus("Done. Could not find any devices.");
            }
            else if (devices.Count == 1)
            {
                updateStatus("Found 1 device.");
            }
            else
            {
                updateStatus(string.Format("Found {0} devices.", devices.Count));
            }

            return devices.ToArray();
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Joins parts with the platform separator, e.g. ("a", "b", "c") gives "a\b\c" on Windows;
        /// at least one part is required, since parts[0] is read unconditionally.
        /// </summary>
        private static string CombinePath(params string[] parts)
        {
            string path = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                path += System.IO.Path.DirectorySeparatorChar + parts[i];
            }
            return path;
        }
        #endregion

        #region Callbacks and Event Handler
        /// <summary>
        /// Closes every device held in a list item's Tag except the one passed, which may be null
        /// to close all; a device that throws on Close is logged and the rest are still closed.
        /// </summary>
        void CloseDevicesInListView(IDevice exception)
        {
            Trace.TraceInformation("DeviceSelectionForm.CloseDevicesInListView(" + exception + ")");
            foreach (ListViewItem item in listViewDevices.Items)
            {
                Trace.TraceInformation("DeviceSelectionForm.CloseDevicesInListView: Item: " + item.Text);

                if (item.Tag is IDevice)
                {
                    Trace.TraceInformation("DeviceSelectionForm.CloseDevicesInListView: Item.Tag: " + item.Tag.ToString() + " is IDevice");
                    try
                    {
                        IDevice device = (IDevice)item.Tag;
                        if (device != exception)
                        {
                            Trace.TraceInformation("DeviceSelectionForm.CloseDevicesInListView: Closing device.");
                            device.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("DeviceSelectionForm.CloseDevicesInListView: Exception while closing device.");
                        Trace.TraceError(ex.ToString());
                    }
                }
            }
        }

        void UpdateDeviceListView()
        {
            Trace.TraceInformation("DeviceSelectionForm.UpdateTreeView()");
            Cursor originalCursor = Cursor;
            Cursor = Cursors.WaitCursor;

            // Devices from the previous search are closed before the new search returns fresh
            // ones; this happens even when a search is already pending and the new request is
            // dropped.
            CloseDevicesInListView(null);

            BeginDeviceEnumeration();

            listViewDevices.Select();
            // The cursor is restored at once, since the search only starts here and finishes in
            // OnDeviceEnumerationComplete.
            Cursor = originalCursor;
        }

        void BeginDeviceEnumeration()
        {
            if (deviceEnumeratorResult == null)
            {
                // UpdateStatus is passed as the progress callback and reposts itself onto the UI
                // thread; the form is passed as the async state object.
                deviceEnumeratorResult = deviceEnumerator.BeginInvoke(deviceEnumerators, UpdateStatus, OnDeviceEnumerationComplete, this);
            }
        }

        void OnDeviceEnumerationComplete(IAsyncResult result)
        {
            // The callback comes on a worker thread; it reposts itself so list items are touched
            // only on the UI thread, which a closed dialog no longer has a handle for.
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                this.BeginInvoke(new AsyncCallback(OnDeviceEnumerationComplete), new object[] { result });
                return;
            }

            // The list is cleared first, so devices added before an exception stay shown beside
            // the error item.
            listViewDevices.Items.Clear();

            try
            {
                IDevice[] devices = deviceEnumerator.EndInvoke(result);

                foreach (IDevice device in devices)
                {
                    Trace.TraceInformation("DeviceSelectionForm.OnDeviceEnumerationComplete: Checking state of device ({0}).", device);
                    DeviceStates state = device.State;
                    Trace.TraceInformation("DeviceSelectionForm.OnDeviceEnumerationComplete: State: {0}", state);
                    if (state != DeviceStates.Connected)
                    {
                        Trace.TraceInformation("DeviceSelectionForm.OnDeviceEnumerationComplete: Device ({0}) is not open, opening...", device);
                        // Every device shown in the list is left open; CloseDevicesInListView is
                        // what closes them again.
                        device.Open();
                    }

                    ListViewItem item = new ListViewItem(device.DeviceInformation.ShortName);

                    if (device.Icon != null)
                    {
                        // Icons are cached in the ImageList under the device's type name, so all
                        // devices of one type share one image, added only once.
                        string key = device.GetType().ToString();
                        if (!listDeviceIcons.Images.ContainsKey(key)) { listDeviceIcons.Images.Add(key, device.Icon); }
                        item.ImageKey = key;
                    }

                    item.Tag = device;

                    listViewDevices.Items.Add(item);
                }

                // A search that ends after the dialog closed closes what it opened, as OnClosed does.
                if (!Visible) { CloseDevicesInListView(this.device); }
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0} thrown.", ex.GetType().Name);
                ListViewItem node = new ListViewItem(strExceptionDuringEnumeration);
                node.Tag = ex;
                listViewDevices.Items.Add(node);
            }

            // Mark enumeration as done
            deviceEnumeratorResult = null;

        }

        private void listViewDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            Trace.TraceInformation("DeviceSelectionForm.listViewDevices_SelectedIndexChanged()");
            ListViewItem item = null;
            if (listViewDevices.SelectedItems.Count > 0) { item = listViewDevices.SelectedItems[0]; }
            Trace.TraceInformation("Selected item is: {0}", item);
            UpdateDeviceInformation(item);
        }

        private void PicoUsbDevice_OnConnection(object sender, EventArgs args)
        {
            Trace.TraceInformation("PicoUsbDevice_OnConnection(" + sender + "," + args + ")");
            // BeginInvoke queues the refresh on the form's UI thread whatever thread raises the
            // event.
            MethodInvoker invoker = delegate () { UpdateDeviceListView(); };
            this.BeginInvoke(invoker);
        }

        private void PicoUsbDevice_OnRemoval(object sender, EventArgs args)
        {
            Trace.TraceInformation("PicoUsbDevice_OnRemoval(" + sender + "," + args + ")");
            MethodInvoker invoker = delegate () { UpdateDeviceListView(); };
            this.BeginInvoke(invoker);
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            MakeSelection();

        }

        void MakeSelection()
        {
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection()");
            // With nothing selected, or the item of a failed search, the dialog stays open and Device
            // keeps its previous value.
            if (listViewDevices.SelectedItems.Count == 0 || !(listViewDevices.SelectedItems[0].Tag is IDevice)) { return; }
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection: device={0}", device);
            // Traced before and after assignment, so the log shows both the previous and the new
            // selection.
            device = (IDevice)listViewDevices.SelectedItems[0].Tag;
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection: device={0}", device);
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection: Setting Enabled=false");
            // Disabling the form blocks further input while it closes.
            this.Enabled = false;
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection: Setting DialogResult=DialogResult.OK");
            this.DialogResult = DialogResult.OK;
            Trace.TraceInformation("DeviceSelectionForm.MakeSelection: Closing form");
            this.Close();
        }

        void UpdateDeviceInformation(ListViewItem node) { }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            UpdateDeviceListView();
        }

        /// <summary>
        /// Each tick requests a refresh; ticks during a pending search still close the listed
        /// devices but start no new search.
        /// </summary>
        private void timerEnumerate_Tick(object sender, EventArgs e)
        {
            this.UpdateDeviceListView();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Treats F5 as an input key so OnKeyDown receives it; with KeyPreview set in the
            // constructor the form sees it before the focused control.
            if (keyData == Keys.F5)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs args)
        {
            if (args.KeyCode == Keys.F5) { this.UpdateDeviceListView(); return; }
            base.OnKeyDown(args);
        }

        /// <summary>
        /// Drivers are read when the dialog first appears, not in the constructor; loading from
        /// Application.StartupPath happens once per process, since later dialogs find
        /// DeviceDriverManager already initialized.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            deviceEnumerators = new List<IDeviceEnumerator>();
            Trace.TraceInformation("DeviceSelectionForm.DeviceSelectionForm: Setting up device enumerators.");

            if (!DeviceDriverManager.IsInitialized)
            {
                DeviceDriverManager.Initialize(Application.StartupPath);
            }

            deviceEnumerators.Clear();
            deviceEnumerators.AddRange(DeviceDriverManager.Driver);

            Trace.TraceInformation("DeviceSelectionForm.DeviceSelectionForm: Loaded device drivers are:");
            Trace.TraceInformation("DeviceSelectionForm.DeviceSelectionForm: " + ArrayTools.ToString(deviceEnumerators));

            UpdateDeviceListView();
        }

        protected override void OnClosed(EventArgs args)
        {
            Trace.TraceInformation("DeviceSelectionForm.OnClosed(" + args + ")");
            // Passing the selected device keeps it open for the caller; after Cancel, device is
            // null, so every listed device is closed.
            CloseDevicesInListView(device);
            base.OnClosed(args);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs args)
        {
            Trace.TraceInformation("DeviceSelectionForm.OnClosing(" + args + ")");
            base.OnClosing(args);
        }

        private void listViewDevices_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MakeSelection();
        }

        private void UpdateStatus(string newStatus)
        {
            // Called from the worker thread; it reposts itself with BeginInvoke to update the
            // label on the UI thread, and sets the label directly once running there.
            if (this.InvokeRequired && this.IsHandleCreated) { this.BeginInvoke((StringDelegate)this.UpdateStatus, newStatus); return; }

            labelStatus.Text = newStatus;
        }

        private delegate void StringDelegate(string str);
        #endregion

        #region Dispose
   		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.ListView listViewDevices;
        private System.Windows.Forms.ImageList listDeviceIcons;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label label2;

		/// <summary>
		/// Three-row table: a 20-pixel caption row, the device list filling the rest, and a status
		/// label beside right-aligned Cancel and Select buttons. AcceptButton and CancelButton map
		/// Enter to Select and Escape to Cancel; Cancel's DialogResult closes the dialog without
		/// setting Device.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.listViewDevices = new System.Windows.Forms.ListView();
            this.listDeviceIcons = new System.Windows.Forms.ImageList(this.components);
            this.labelStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewDevices, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelStatus, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(419, 272);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonSelect);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(219, 237);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 35);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(116, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(35, 6);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // listViewDevices
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.listViewDevices, 3);
            this.listViewDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDevices.LargeImageList = this.listDeviceIcons;
            this.listViewDevices.Location = new System.Drawing.Point(3, 23);
            this.listViewDevices.Name = "listViewDevices";
            this.listViewDevices.Size = new System.Drawing.Size(413, 211);
            this.listViewDevices.TabIndex = 1;
            this.listViewDevices.UseCompatibleStateImageBehavior = false;
            this.listViewDevices.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewDevices_MouseDoubleClick);
            this.listViewDevices.SelectedIndexChanged += new System.EventHandler(this.listViewDevices_SelectedIndexChanged);
            // 
            // listDeviceIcons
            // 
            this.listDeviceIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.listDeviceIcons.ImageSize = new System.Drawing.Size(32, 32);
            this.listDeviceIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Location = new System.Drawing.Point(3, 240);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(213, 27);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Devices:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // DeviceSelectionForm
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(419, 272);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeviceSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DeviceSelectionForm";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}

namespace XO
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			SnS.Controls.Grid grid1 = new SnS.Controls.Grid();
			SnS.Ranges.RangeD rangeD2 = new SnS.Ranges.RangeD();
			SnS.Ranges.RangeD rangeD1 = new SnS.Ranges.RangeD();
			SnS.Controls.Grid grid2 = new SnS.Controls.Grid();
			SnS.Ranges.RangeD rangeD4 = new SnS.Ranges.RangeD();
			SnS.Ranges.RangeD rangeD3 = new SnS.Ranges.RangeD();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFilePreferences = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewSpectrum = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDeviceEnumerate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.timerUpdate = new System.Windows.Forms.Timer( this.components );
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labelMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelUpdateRate = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolStripBasicTriggering = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxBasicTriggeringMode = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxBasicTriggeringSource = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxBasicTriggeringDirection = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripNumericUpDown1 = new XO.ToolStripNumericUpDown();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.signalView = new XO.Controls.ScopeView();
			this.menuSignalView = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.menuSignalViewZoomFull = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSignalViewZoomSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.spectrumView = new SnS.Controls.SignalView();
			this.menuSpectrumView = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.menuSpectrumViewZoomSignal = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSpectrumViewZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSpectrumViewZoomFull = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSegmentation = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxSegmentation = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
			this.numericUpDownCurrentSegment = new XO.ToolStripNumericUpDown();
			this.toolStripChannels = new System.Windows.Forms.ToolStrip();
			this.labelChannelA = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxRangeChannelA = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxCouplingChannelA = new System.Windows.Forms.ToolStripComboBox();
			this.separatorChannelB = new System.Windows.Forms.ToolStripSeparator();
			this.labelChannelB = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxRangeChannelB = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxCouplingChannelB = new System.Windows.Forms.ToolStripComboBox();
			this.separatorChannelC = new System.Windows.Forms.ToolStripSeparator();
			this.labelChannelC = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxRangeChannelC = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxCouplingChannelC = new System.Windows.Forms.ToolStripComboBox();
			this.separatorChannelD = new System.Windows.Forms.ToolStripSeparator();
			this.labelChannelD = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxRangeChannelD = new System.Windows.Forms.ToolStripComboBox();
			this.comboBoxCouplingChannelD = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripTimebase = new System.Windows.Forms.ToolStrip();
			this.toolStripLabelTimebase = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxTimebase = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabelRate = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxRate = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabelCount = new System.Windows.Forms.ToolStripLabel();
			this.comboBoxCount = new System.Windows.Forms.ToolStripComboBox();
			this.timerUpdateControls = new System.Windows.Forms.Timer( this.components );
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStripBasicTriggering.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.menuSignalView.SuspendLayout();
			this.menuSpectrumView.SuspendLayout();
			this.toolStripSegmentation.SuspendLayout();
			this.toolStripChannels.SuspendLayout();
			this.toolStripTimebase.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuView,
            this.menuDevice,
            this.menuHelp} );
			this.menuStrip1.Location = new System.Drawing.Point( 0, 0 );
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size( 702, 24 );
			this.menuStrip1.TabIndex = 4;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuFileSaveSignal,
            this.toolStripMenuItem2,
            this.menuFilePreferences,
            this.toolStripMenuItem1,
            this.menuFileExit} );
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size( 35, 20 );
			this.menuFile.Text = "File";
			// 
			// menuFileSaveSignal
			// 
			this.menuFileSaveSignal.Name = "menuFileSaveSignal";
			this.menuFileSaveSignal.Size = new System.Drawing.Size( 155, 22 );
			this.menuFileSaveSignal.Text = "Save Signal...";
			this.menuFileSaveSignal.Visible = false;
			this.menuFileSaveSignal.Click += new System.EventHandler( this.menuFileSaveSignal_Click );
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size( 152, 6 );
			this.toolStripMenuItem2.Visible = false;
			// 
			// menuFilePreferences
			// 
			this.menuFilePreferences.Name = "menuFilePreferences";
			this.menuFilePreferences.Size = new System.Drawing.Size( 155, 22 );
			this.menuFilePreferences.Text = "Preferences...";
			this.menuFilePreferences.Click += new System.EventHandler( this.menuFilePreferences_Click );
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size( 152, 6 );
			// 
			// menuFileExit
			// 
			this.menuFileExit.Name = "menuFileExit";
			this.menuFileExit.Size = new System.Drawing.Size( 155, 22 );
			this.menuFileExit.Text = "Exit";
			this.menuFileExit.Click += new System.EventHandler( this.menuFileExit_Click );
			// 
			// menuView
			// 
			this.menuView.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuViewSpectrum} );
			this.menuView.Name = "menuView";
			this.menuView.Size = new System.Drawing.Size( 41, 20 );
			this.menuView.Text = "View";
			this.menuView.Visible = false;
			// 
			// menuViewSpectrum
			// 
			this.menuViewSpectrum.Name = "menuViewSpectrum";
			this.menuViewSpectrum.Size = new System.Drawing.Size( 130, 22 );
			this.menuViewSpectrum.Text = "Spectrum";
			this.menuViewSpectrum.Click += new System.EventHandler( this.menuViewSpectrum_Click );
			// 
			// menuDevice
			// 
			this.menuDevice.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuDeviceEnumerate} );
			this.menuDevice.Name = "menuDevice";
			this.menuDevice.Size = new System.Drawing.Size( 51, 20 );
			this.menuDevice.Text = "Device";
			// 
			// menuDeviceEnumerate
			// 
			this.menuDeviceEnumerate.Name = "menuDeviceEnumerate";
			this.menuDeviceEnumerate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
			this.menuDeviceEnumerate.Size = new System.Drawing.Size( 187,22);
			this.menuDeviceEnumerate.Text = "Enumerate...";
			this.menuDeviceEnumerate.Click += new System.EventHandler( this.menuDeviceEnumerate_Click );
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpAbout} );
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new System.Drawing.Size( 40, 20 );
			this.menuHelp.Text = "Help";
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Name = "menuHelpAbout";
			this.menuHelpAbout.Size = new System.Drawing.Size( 126, 22 );
			this.menuHelpAbout.Text = "About...";
			this.menuHelpAbout.Click += new System.EventHandler( this.menuHelpAbout_Click );
			// 
			// timerUpdate
			// 
			this.timerUpdate.Tick += new System.EventHandler( this.timerUpdate_Tick );
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.labelMessage,
            this.labelUpdateRate} );
			this.statusStrip1.Location = new System.Drawing.Point( 0, 631 );
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size( 702, 22 );
			this.statusStrip1.TabIndex = 6;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// labelMessage
			// 
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size( 0, 17 );
			// 
			// labelUpdateRate
			// 
			this.labelUpdateRate.Name = "labelUpdateRate";
			this.labelUpdateRate.Size = new System.Drawing.Size( 0, 17 );
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add( this.toolStripBasicTriggering );
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add( this.splitContainer1 );
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size( 702, 532 );
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point( 0, 24 );
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size( 702, 607 );
			this.toolStripContainer1.TabIndex = 7;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add( this.toolStripSegmentation );
			this.toolStripContainer1.TopToolStripPanel.Controls.Add( this.toolStripChannels );
			this.toolStripContainer1.TopToolStripPanel.Controls.Add( this.toolStripTimebase );
			// 
			// toolStripBasicTriggering
			// 
			this.toolStripBasicTriggering.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripBasicTriggering.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel8,
            this.comboBoxBasicTriggeringMode,
            this.comboBoxBasicTriggeringSource,
            this.comboBoxBasicTriggeringDirection,
            this.toolStripNumericUpDown1} );
			this.toolStripBasicTriggering.Location = new System.Drawing.Point( 3, 0 );
			this.toolStripBasicTriggering.Name = "toolStripBasicTriggering";
			this.toolStripBasicTriggering.Size = new System.Drawing.Size( 368, 25 );
			this.toolStripBasicTriggering.TabIndex = 0;
			// 
			// toolStripLabel8
			// 
			this.toolStripLabel8.Name = "toolStripLabel8";
			this.toolStripLabel8.Size = new System.Drawing.Size( 55, 22 );
			this.toolStripLabel8.Text = "Triggering";
			// 
			// comboBoxBasicTriggeringMode
			// 
			this.comboBoxBasicTriggeringMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBasicTriggeringMode.Name = "comboBoxBasicTriggeringMode";
			this.comboBoxBasicTriggeringMode.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxBasicTriggeringMode.SelectedIndexChanged += new System.EventHandler( this.comboBoxBasicTriggeringMode_SelectedIndexChanged );
			// 
			// comboBoxBasicTriggeringSource
			// 
			this.comboBoxBasicTriggeringSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBasicTriggeringSource.Name = "comboBoxBasicTriggeringSource";
			this.comboBoxBasicTriggeringSource.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxBasicTriggeringSource.SelectedIndexChanged += new System.EventHandler( this.comboBoxBasicTriggeringSource_SelectedIndexChanged );
			// 
			// comboBoxBasicTriggeringDirection
			// 
			this.comboBoxBasicTriggeringDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBasicTriggeringDirection.Name = "comboBoxBasicTriggeringDirection";
			this.comboBoxBasicTriggeringDirection.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxBasicTriggeringDirection.SelectedIndexChanged += new System.EventHandler( this.comboBoxBasicTriggeringDirection_SelectedIndexChanged );
			// 
			// toolStripNumericUpDown1
			// 
			this.toolStripNumericUpDown1.Increment = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.toolStripNumericUpDown1.Maximum = new decimal( new int[] {
            100,
            0,
            0,
            0} );
			this.toolStripNumericUpDown1.Minimum = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.toolStripNumericUpDown1.Name = "toolStripNumericUpDown1";
			this.toolStripNumericUpDown1.Size = new System.Drawing.Size( 41, 22 );
			this.toolStripNumericUpDown1.Text = "0";
			this.toolStripNumericUpDown1.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point( 0, 0 );
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.signalView );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.spectrumView );
			this.splitContainer1.Panel2Collapsed = true;
			this.splitContainer1.Panel2MinSize = 0;
			this.splitContainer1.Size = new System.Drawing.Size( 702, 532 );
			this.splitContainer1.SplitterDistance = 398;
			this.splitContainer1.TabIndex = 1;
			// 
			// signalView
			// 
			this.signalView.AutoScale = false;
			this.signalView.AutoScaleX = false;
			this.signalView.AutoScaleY = false;
			this.signalView.BackColor = System.Drawing.SystemColors.Window;
			this.signalView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.signalView.ChannelBackColor = System.Drawing.Color.White;
			this.signalView.ChannelCount = 1;
			this.signalView.ChannelLayout = SnS.Controls.SignalView.ChannelLayouts.Overlapping;
			this.signalView.ContextMenuStrip = this.menuSignalView;
			this.signalView.Dock = System.Windows.Forms.DockStyle.Fill;
			grid1.Color = System.Drawing.Color.LightGray;
			this.signalView.Grid = grid1;
			this.signalView.GridVisible = true;
			this.signalView.Location = new System.Drawing.Point( 0, 0 );
			this.signalView.Margin = new System.Windows.Forms.Padding( 0 );
			this.signalView.MouseMode = SnS.Controls.SignalView.MouseModes.None;
			this.signalView.MouseZooming = System.Windows.Forms.ScrollBars.None;
			this.signalView.Name = "signalView";
			this.signalView.Padding = new System.Windows.Forms.Padding( 5 );
			rangeD2.High = 1;
			rangeD2.Length = 1;
			rangeD2.Low = 0;
			this.signalView.RangeX = rangeD2;
			rangeD1.High = 1;
			rangeD1.Length = 1;
			rangeD1.Low = 0;
			this.signalView.RangeY = rangeD1;
			this.signalView.ShowXAxis = false;
			this.signalView.ShowYAxis = false;
			this.signalView.Signal = null;
			this.signalView.Size = new System.Drawing.Size( 702, 532 );
			this.signalView.TabIndex = 5;
			this.signalView.Text = "signalView";
			this.signalView.XAxisColor = System.Drawing.SystemColors.ControlText;
			this.signalView.YAxisCount = 0;
			// 
			// menuSignalView
			// 
			this.menuSignalView.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuSignalViewZoomFull,
            this.menuSignalViewZoomSignal} );
			this.menuSignalView.Name = "menuSignalView";
			this.menuSignalView.Size = new System.Drawing.Size( 143, 48 );
			// 
			// menuSignalViewZoomFull
			// 
			this.menuSignalViewZoomFull.Name = "menuSignalViewZoomFull";
			this.menuSignalViewZoomFull.Size = new System.Drawing.Size( 142, 22 );
			this.menuSignalViewZoomFull.Text = "Zoom Full";
			this.menuSignalViewZoomFull.Click += new System.EventHandler( this.menuSignalViewZoomFull_Click );
			// 
			// menuSignalViewZoomSignal
			// 
			this.menuSignalViewZoomSignal.Name = "menuSignalViewZoomSignal";
			this.menuSignalViewZoomSignal.Size = new System.Drawing.Size( 142, 22 );
			this.menuSignalViewZoomSignal.Text = "Zoom Signal";
			this.menuSignalViewZoomSignal.Click += new System.EventHandler( this.menuSignalViewZoomSignal_Click );
			// 
			// spectrumView
			// 
			this.spectrumView.AutoScale = false;
			this.spectrumView.AutoScaleX = false;
			this.spectrumView.AutoScaleY = false;
			this.spectrumView.BackColor = System.Drawing.SystemColors.Window;
			this.spectrumView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spectrumView.ChannelBackColor = System.Drawing.Color.White;
			this.spectrumView.ChannelCount = 1;
			this.spectrumView.ChannelLayout = SnS.Controls.SignalView.ChannelLayouts.Overlapping;
			this.spectrumView.ContextMenuStrip = this.menuSpectrumView;
			this.spectrumView.Dock = System.Windows.Forms.DockStyle.Fill;
			grid2.Color = System.Drawing.Color.LightGray;
			this.spectrumView.Grid = grid2;
			this.spectrumView.GridVisible = true;
			this.spectrumView.Location = new System.Drawing.Point( 0, 0 );
			this.spectrumView.MouseMode = SnS.Controls.SignalView.MouseModes.None;
			this.spectrumView.MouseZooming = System.Windows.Forms.ScrollBars.None;
			this.spectrumView.Name = "spectrumView";
			this.spectrumView.Padding = new System.Windows.Forms.Padding( 5 );
			rangeD4.High = 1;
			rangeD4.Length = 1;
			rangeD4.Low = 0;
			this.spectrumView.RangeX = rangeD4;
			rangeD3.High = 1;
			rangeD3.Length = 1;
			rangeD3.Low = 0;
			this.spectrumView.RangeY = rangeD3;
			this.spectrumView.ShowXAxis = true;
			this.spectrumView.ShowYAxis = false;
			this.spectrumView.Signal = null;
			this.spectrumView.Size = new System.Drawing.Size( 150, 46 );
			this.spectrumView.TabIndex = 0;
			this.spectrumView.Text = "signalView21";
			this.spectrumView.XAxisColor = System.Drawing.SystemColors.ControlText;
			this.spectrumView.YAxisCount = 0;
			// 
			// menuSpectrumView
			// 
			this.menuSpectrumView.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuSpectrumViewZoomSignal,
            this.menuSpectrumViewZoomOut,
            this.menuSpectrumViewZoomFull} );
			this.menuSpectrumView.Name = "menuSpectrumView";
			this.menuSpectrumView.Size = new System.Drawing.Size( 143, 70 );
			// 
			// menuSpectrumViewZoomSignal
			// 
			this.menuSpectrumViewZoomSignal.Name = "menuSpectrumViewZoomSignal";
			this.menuSpectrumViewZoomSignal.Size = new System.Drawing.Size( 142, 22 );
			this.menuSpectrumViewZoomSignal.Text = "Zoom Signal";
			this.menuSpectrumViewZoomSignal.Click += new System.EventHandler( this.menuSpectrumViewZoomSignal_Click );
			// 
			// menuSpectrumViewZoomOut
			// 
			this.menuSpectrumViewZoomOut.Name = "menuSpectrumViewZoomOut";
			this.menuSpectrumViewZoomOut.Size = new System.Drawing.Size( 142, 22 );
			this.menuSpectrumViewZoomOut.Text = "Zoom Out";
			// 
			// menuSpectrumViewZoomFull
			// 
			this.menuSpectrumViewZoomFull.Name = "menuSpectrumViewZoomFull";
			this.menuSpectrumViewZoomFull.Size = new System.Drawing.Size( 142, 22 );
			this.menuSpectrumViewZoomFull.Text = "Zoom Full";
			// 
			// toolStripSegmentation
			// 
			this.toolStripSegmentation.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripSegmentation.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel5,
            this.comboBoxSegmentation,
            this.toolStripSeparator3,
            this.toolStripLabel12,
            this.numericUpDownCurrentSegment} );
			this.toolStripSegmentation.Location = new System.Drawing.Point( 261, 25 );
			this.toolStripSegmentation.Name = "toolStripSegmentation";
			this.toolStripSegmentation.Size = new System.Drawing.Size( 289, 25 );
			this.toolStripSegmentation.TabIndex = 3;
			this.toolStripSegmentation.Visible = false;
			// 
			// toolStripLabel5
			// 
			this.toolStripLabel5.Name = "toolStripLabel5";
			this.toolStripLabel5.Size = new System.Drawing.Size( 73, 22 );
			this.toolStripLabel5.Text = "Segmentation";
			// 
			// comboBoxSegmentation
			// 
			this.comboBoxSegmentation.AutoSize = false;
			this.comboBoxSegmentation.Name = "comboBoxSegmentation";
			this.comboBoxSegmentation.Size = new System.Drawing.Size( 60, 21 );
			this.comboBoxSegmentation.Click += new System.EventHandler( this.comboBoxSegmentation_Click );
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size( 6, 25 );
			// 
			// toolStripLabel12
			// 
			this.toolStripLabel12.Name = "toolStripLabel12";
			this.toolStripLabel12.Size = new System.Drawing.Size( 44, 22 );
			this.toolStripLabel12.Text = "Current";
			// 
			// numericUpDownCurrentSegment
			// 
			this.numericUpDownCurrentSegment.AutoSize = false;
			this.numericUpDownCurrentSegment.Increment = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.numericUpDownCurrentSegment.Margin = new System.Windows.Forms.Padding( 1, 0, 1, 0 );
			this.numericUpDownCurrentSegment.Maximum = new decimal( new int[] {
            100,
            0,
            0,
            0} );
			this.numericUpDownCurrentSegment.Minimum = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.numericUpDownCurrentSegment.Name = "numericUpDownCurrentSegment";
			this.numericUpDownCurrentSegment.Size = new System.Drawing.Size( 61, 17 );
			this.numericUpDownCurrentSegment.Text = "0";
			this.numericUpDownCurrentSegment.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.numericUpDownCurrentSegment.ValueChanged += new System.EventHandler( this.numericUpDownCurrentSegment_ValueChanged );
			// 
			// toolStripChannels
			// 
			this.toolStripChannels.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripChannels.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.labelChannelA,
            this.comboBoxRangeChannelA,
            this.comboBoxCouplingChannelA,
            this.separatorChannelB,
            this.labelChannelB,
            this.comboBoxRangeChannelB,
            this.comboBoxCouplingChannelB,
            this.separatorChannelC,
            this.labelChannelC,
            this.comboBoxRangeChannelC,
            this.comboBoxCouplingChannelC,
            this.separatorChannelD,
            this.labelChannelD,
            this.comboBoxRangeChannelD,
            this.comboBoxCouplingChannelD} );
			this.toolStripChannels.Location = new System.Drawing.Point( 3, 0 );
			this.toolStripChannels.Name = "toolStripChannels";
			this.toolStripChannels.Size = new System.Drawing.Size( 699, 25 );
			this.toolStripChannels.TabIndex = 0;
			// 
			// labelChannelA
			// 
			this.labelChannelA.Name = "labelChannelA";
			this.labelChannelA.Size = new System.Drawing.Size( 14, 22 );
			this.labelChannelA.Text = "A";
			// 
			// comboBoxRangeChannelA
			// 
			this.comboBoxRangeChannelA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRangeChannelA.Name = "comboBoxRangeChannelA";
			this.comboBoxRangeChannelA.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxRangeChannelA.SelectedIndexChanged += new System.EventHandler( this.comboBoxRangeChannelA_SelectedIndexChanged );
			// 
			// comboBoxCouplingChannelA
			// 
			this.comboBoxCouplingChannelA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCouplingChannelA.Name = "comboBoxCouplingChannelA";
			this.comboBoxCouplingChannelA.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxCouplingChannelA.SelectedIndexChanged += new System.EventHandler( this.comboBoxCouplingChannelA_SelectedIndexChanged );
			// 
			// separatorChannelB
			// 
			this.separatorChannelB.Name = "separatorChannelB";
			this.separatorChannelB.Size = new System.Drawing.Size( 6, 25 );
			// 
			// labelChannelB
			// 
			this.labelChannelB.Name = "labelChannelB";
			this.labelChannelB.Size = new System.Drawing.Size( 13, 22 );
			this.labelChannelB.Text = "B";
			// 
			// comboBoxRangeChannelB
			// 
			this.comboBoxRangeChannelB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRangeChannelB.Name = "comboBoxRangeChannelB";
			this.comboBoxRangeChannelB.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxRangeChannelB.SelectedIndexChanged += new System.EventHandler( this.comboBoxRangeChannelB_SelectedIndexChanged );
			// 
			// comboBoxCouplingChannelB
			// 
			this.comboBoxCouplingChannelB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCouplingChannelB.Name = "comboBoxCouplingChannelB";
			this.comboBoxCouplingChannelB.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxCouplingChannelB.SelectedIndexChanged += new System.EventHandler( this.comboBoxCouplingChannelB_SelectedIndexChanged );
			// 
			// separatorChannelC
			// 
			this.separatorChannelC.Name = "separatorChannelC";
			this.separatorChannelC.Size = new System.Drawing.Size( 6, 25 );
			// 
			// labelChannelC
			// 
			this.labelChannelC.Name = "labelChannelC";
			this.labelChannelC.Size = new System.Drawing.Size( 14, 22 );
			this.labelChannelC.Text = "C";
			// 
			// comboBoxRangeChannelC
			// 
			this.comboBoxRangeChannelC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRangeChannelC.Name = "comboBoxRangeChannelC";
			this.comboBoxRangeChannelC.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxRangeChannelC.SelectedIndexChanged += new System.EventHandler( this.comboBoxRangeChannelC_SelectedIndexChanged );
			// 
			// comboBoxCouplingChannelC
			// 
			this.comboBoxCouplingChannelC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCouplingChannelC.Name = "comboBoxCouplingChannelC";
			this.comboBoxCouplingChannelC.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxCouplingChannelC.SelectedIndexChanged += new System.EventHandler( this.comboBoxCouplingChannelC_SelectedIndexChanged );
			// 
			// separatorChannelD
			// 
			this.separatorChannelD.Name = "separatorChannelD";
			this.separatorChannelD.Size = new System.Drawing.Size( 6, 25 );
			// 
			// labelChannelD
			// 
			this.labelChannelD.Name = "labelChannelD";
			this.labelChannelD.Size = new System.Drawing.Size( 14, 22 );
			this.labelChannelD.Text = "D";
			// 
			// comboBoxRangeChannelD
			// 
			this.comboBoxRangeChannelD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRangeChannelD.Name = "comboBoxRangeChannelD";
			this.comboBoxRangeChannelD.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxRangeChannelD.SelectedIndexChanged += new System.EventHandler( this.comboBoxRangeChannelD_SelectedIndexChanged );
			// 
			// comboBoxCouplingChannelD
			// 
			this.comboBoxCouplingChannelD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCouplingChannelD.Name = "comboBoxCouplingChannelD";
			this.comboBoxCouplingChannelD.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxCouplingChannelD.SelectedIndexChanged += new System.EventHandler( this.comboBoxCouplingChannelD_SelectedIndexChanged );
			// 
			// toolStripTimebase
			// 
			this.toolStripTimebase.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripTimebase.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelTimebase,
            this.comboBoxTimebase,
            this.toolStripSeparator2,
            this.toolStripLabelRate,
            this.comboBoxRate,
            this.toolStripSeparator1,
            this.toolStripLabelCount,
            this.comboBoxCount} );
			this.toolStripTimebase.Location = new System.Drawing.Point( 3, 25 );
			this.toolStripTimebase.Name = "toolStripTimebase";
			this.toolStripTimebase.Size = new System.Drawing.Size( 258, 25 );
			this.toolStripTimebase.TabIndex = 1;
			// 
			// toolStripLabelTimebase
			// 
			this.toolStripLabelTimebase.Name = "toolStripLabelTimebase";
			this.toolStripLabelTimebase.Size = new System.Drawing.Size( 52, 22 );
			this.toolStripLabelTimebase.Text = "Timebase";
			// 
			// comboBoxTimebase
			// 
			this.comboBoxTimebase.Name = "comboBoxTimebase";
			this.comboBoxTimebase.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxTimebase.SelectedIndexChanged += new System.EventHandler( this.comboBoxTimebase_SelectedIndexChanged );
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size( 6, 25 );
			this.toolStripSeparator2.Visible = false;
			// 
			// toolStripLabelRate
			// 
			this.toolStripLabelRate.Name = "toolStripLabelRate";
			this.toolStripLabelRate.Size = new System.Drawing.Size( 30, 22 );
			this.toolStripLabelRate.Text = "Rate";
			this.toolStripLabelRate.Visible = false;
			// 
			// comboBoxRate
			// 
			this.comboBoxRate.Name = "comboBoxRate";
			this.comboBoxRate.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxRate.Visible = false;
			this.comboBoxRate.SelectedIndexChanged += new System.EventHandler( this.comboBoxRate_SelectedIndexChanged );
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
			// 
			// toolStripLabelCount
			// 
			this.toolStripLabelCount.Name = "toolStripLabelCount";
			this.toolStripLabelCount.Size = new System.Drawing.Size( 36, 22 );
			this.toolStripLabelCount.Text = "Count";
			// 
			// comboBoxCount
			// 
			this.comboBoxCount.Name = "comboBoxCount";
			this.comboBoxCount.Size = new System.Drawing.Size( 75, 25 );
			this.comboBoxCount.SelectedIndexChanged += new System.EventHandler( this.comboBoxCount_SelectedIndexChanged );
			this.comboBoxCount.KeyDown += new System.Windows.Forms.KeyEventHandler( this.textBoxCount_KeyDown );
			// 
			// timerUpdateControls
			// 
			this.timerUpdateControls.Interval = 300;
			this.timerUpdateControls.Tick += new System.EventHandler( this.timerUpdateControls_Tick );
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 702, 653 );
			this.Controls.Add( this.toolStripContainer1 );
			this.Controls.Add( this.statusStrip1 );
			this.Controls.Add( this.menuStrip1 );
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "XO";
			this.Load += new System.EventHandler( this.MainForm_Load );
			this.menuStrip1.ResumeLayout( false );
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout( false );
			this.statusStrip1.PerformLayout();
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout( false );
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout( false );
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout( false );
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout( false );
			this.toolStripContainer1.PerformLayout();
			this.toolStripBasicTriggering.ResumeLayout( false );
			this.toolStripBasicTriggering.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			this.splitContainer1.ResumeLayout( false );
			this.menuSignalView.ResumeLayout( false );
			this.menuSpectrumView.ResumeLayout( false );
			this.toolStripSegmentation.ResumeLayout( false );
			this.toolStripSegmentation.PerformLayout();
			this.toolStripChannels.ResumeLayout( false );
			this.toolStripChannels.PerformLayout();
			this.toolStripTimebase.ResumeLayout( false );
			this.toolStripTimebase.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.Timer timerUpdate;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuDevice;
		private System.Windows.Forms.ToolStripMenuItem menuDeviceEnumerate;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStripStatusLabel labelMessage;
		private System.Windows.Forms.ToolStripMenuItem menuFileExit;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
		private System.Windows.Forms.ContextMenuStrip menuSignalView;
		private System.Windows.Forms.ToolStripMenuItem menuSignalViewZoomFull;
		private System.Windows.Forms.ToolStripMenuItem menuFileSaveSignal;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuView;
		private System.Windows.Forms.ToolStripMenuItem menuViewSpectrum;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuFilePreferences;
		private System.Windows.Forms.ToolStrip toolStripChannels;
		private System.Windows.Forms.ToolStripLabel labelChannelA;
		private System.Windows.Forms.ToolStripComboBox comboBoxRangeChannelA;
		private System.Windows.Forms.ToolStripComboBox comboBoxCouplingChannelA;
		private System.Windows.Forms.ToolStripSeparator separatorChannelB;
		private System.Windows.Forms.ToolStripLabel labelChannelB;
		private System.Windows.Forms.ToolStripComboBox comboBoxRangeChannelB;
		private System.Windows.Forms.ToolStripComboBox comboBoxCouplingChannelB;
		private System.Windows.Forms.ToolStrip toolStripTimebase;
		private System.Windows.Forms.ToolStripLabel toolStripLabelRate;
		private System.Windows.Forms.ToolStripComboBox comboBoxRate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel toolStripLabelCount;
		private System.Windows.Forms.ToolStripSeparator separatorChannelC;
		private System.Windows.Forms.ToolStripLabel labelChannelC;
		private System.Windows.Forms.ToolStripComboBox comboBoxRangeChannelC;
		private System.Windows.Forms.ToolStripComboBox comboBoxCouplingChannelC;
		private System.Windows.Forms.ToolStripSeparator separatorChannelD;
		private System.Windows.Forms.ToolStripLabel labelChannelD;
		private System.Windows.Forms.ToolStripComboBox comboBoxRangeChannelD;
		private System.Windows.Forms.ToolStripComboBox comboBoxCouplingChannelD;
		private System.Windows.Forms.ToolStripMenuItem menuSignalViewZoomSignal;
		private System.Windows.Forms.ToolStrip toolStripSegmentation;
		private System.Windows.Forms.ToolStripLabel toolStripLabel5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStrip toolStripBasicTriggering;
		private System.Windows.Forms.ToolStripLabel toolStripLabel8;
		private System.Windows.Forms.ToolStripComboBox comboBoxBasicTriggeringMode;
		private System.Windows.Forms.ToolStripComboBox comboBoxBasicTriggeringSource;
		private System.Windows.Forms.ToolStripComboBox comboBoxBasicTriggeringDirection;
		private System.Windows.Forms.ContextMenuStrip menuSpectrumView;
		private System.Windows.Forms.ToolStripMenuItem menuSpectrumViewZoomSignal;
		private System.Windows.Forms.ToolStripMenuItem menuSpectrumViewZoomOut;
		private System.Windows.Forms.ToolStripMenuItem menuSpectrumViewZoomFull;
		private XO.ToolStripNumericUpDown numericUpDownCurrentSegment;
		private System.Windows.Forms.Timer timerUpdateControls;
		private System.Windows.Forms.ToolStripStatusLabel labelUpdateRate;
		private System.Windows.Forms.ToolStripComboBox comboBoxSegmentation;
		private System.Windows.Forms.ToolStripLabel toolStripLabel12;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private XO.Controls.ScopeView signalView;
		private SnS.Controls.SignalView spectrumView;
		private System.Windows.Forms.ToolStripComboBox comboBoxCount;
		private System.Windows.Forms.ToolStripLabel toolStripLabelTimebase;
		private System.Windows.Forms.ToolStripComboBox comboBoxTimebase;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private XO.ToolStripNumericUpDown toolStripNumericUpDown1;
	}
}

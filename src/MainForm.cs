/*
 * Runs the capture window for a selected converter device: it opens the device chosen in a
 * selection dialog, builds a converter model from its setup, and fills the timebase, count,
 * per-channel range and coupling, and basic triggering toolbars from that model. Toolbar edits go
 * into the model, and RestartIfRunning restarts capture so that Start commits them. Data arrives
 * either from ThreadCapture events marshalled to the UI thread, or by timerUpdate polling the
 * converter when it is not busy. Each capture bumps captureCount and lastCapture under
 * captureCountLock, and timerUpdateControls_Tick reads and resets them to show a rate. The
 * required order is Device, then OnDeviceChanged opens it, then Converter, then OnConverterChanged
 * builds the model, then OnConverterModelChanged fills the toolbars.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using SnS;
using SnS.Controls;
using SnS.Ranges;
using SnS.Signals;
using SnS.Units;
using XO;
using XO.Controls;
using XO.DeviceModel;

namespace XO
{
public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Current device. Assigning through the Device property triggers opening; DoEnumerate also
		/// writes the field directly when a close fails.
		/// </summary>
		private IDevice device;
		/// <summary>
		/// Set through the Converter property when the opened device implements IConverter, and
		/// cleared directly when timerUpdate_Tick sees a disconnect, so Start then asks for a
		/// converter again.
		/// </summary>
		private XO.DeviceModel.IConverter converter;
		/// <summary>
		/// True between a successful Start and Stop. It drives Space toggling, the rate display and
		/// RestartIfRunning.
		/// </summary>
		private bool running;
		/// <summary>
		/// Built by converter.Setup.CreateModel(). It is null when there is no converter or
		/// building it threw. Toolbar handlers write into it, and Commit applies it before the
		/// converter starts.
		/// </summary>
		private IConverterModel converterModel;
		/// <summary>
		/// Guards captureCount and lastCapture, which each capture updates and
		/// timerUpdateControls_Tick snapshots and resets.
		/// </summary>
		private object captureCountLock=new object();
		/// <summary>
		/// Rate from the previous status update, averaged with the new one. It is NaN until Start
		/// resets it to 0.
		/// </summary>
		private double lastRate=double.NaN;
		private ThreadCapture capture;
		/// <summary>
		/// Chooses between event-driven ThreadCapture and polling through timerUpdate. The
		/// constructor, Start, Stop and OnConverterChanged branch on it.
		/// </summary>
		private bool usingThreadCapture;
		/// <summary>
		/// Holds the chosen acquisition setup and trigger mode. EnumerateTimebases reads its
		/// Aquisition.Time to reselect the same duration after the list is rebuilt.
		/// </summary>
		private CaptureSetup captureSetup;
		/// <summary>
		/// Directory of the last save so the dialog reopens there; an empty string leaves the
		/// dialog's own default.
		/// </summary>
		private String menuFileSaveSignal_LastDirectory="";
		/// <summary>
		/// Candidate capture durations in seconds, in 1-2-5 steps from 1 ns to 5 s (30 entries).
		/// EnumerateTimebases turns each one into a sampling rate for the selected sample count.
		/// </summary>
		private double[] timebases=
			new double[] {
				  1e-9,   2e-9,   5e-9,
				 10e-9,  20e-9,  50e-9,
				100e-9, 200e-9, 500e-9,
				  1e-6,   2e-6,   5e-6,
				 10e-6,  20e-6,  50e-6,
				100e-6, 200e-6, 500e-6,
				  1e-3,   2e-3,   5e-3,
				 10e-3,  20e-3,  50e-3,
				100e-3, 200e-3, 500e-3,
				  1,      2,      5
			};
		/// <summary>
		/// Starts in automatic mode with count 0; comboBoxSegmentation_Click changes it. Because it
		/// is a struct field, its fields are assigned in place.
		/// </summary>
		private SegmentationSetup segmentationSetup=new SegmentationSetup( true, 0 ) ;
		/// <summary>
		/// Mirrors the View &gt; Spectrum check state and whether the spectrum panel is shown.
		/// </summary>
		private bool fftEnabled;
		/// <summary>
		/// Delegate cached on first use, so capture_Data does not allocate a new one for every
		/// marshalled event.
		/// </summary>
		private EventHandler capture_DataHandler;
		/// <summary>
		/// Time of the most recent capture. The rate display measures from lastUpdate to this
		/// value.
		/// </summary>
		private DateTime lastCapture;
		/// <summary>
		/// End point of the previous rate measurement. Start sets it to the start time.
		/// </summary>
		private DateTime lastUpdate;
		/// <summary>
		/// Captures since the last status update; timerUpdateControls_Tick resets it to 0.
		/// </summary>
		private int captureCount;
		/// <summary>
		/// Hysteresis for the status text. While true, the rate alone is shown only above 15/s;
		/// while false, it stays that way down to just above 10/s. This keeps the label from
		/// flickering between the two forms.
		/// </summary>
		private bool showTime;
		private EventHandler menuSetupTriggeringHandler;
		private EventHandler menuSetupTimebaseHandler;

		/// <summary>
		/// InitializeComponent must run first so the controls exist before they are configured. The
		/// signal view gets one Y axis per channel, while the spectrum view shares one axis.
		/// Neither timer is enabled here; OnConverterChanged and Start enable them.
		/// </summary>
		public MainForm() {
			InitializeComponent();
			UpdateText( "" );

			// Lets the form see key events before the focused toolbar control, so Space toggles
			// capture wherever focus is.
			KeyPreview=true;

			InitializeSignalView( signalView, true );
			InitializeSignalView( spectrumView, false );
			spectrumView.RangeX=new RangeD( 0, 0.5 );
			if( usingThreadCapture ) {
				capture=new ThreadCapture();
				capture.Data+=capture_Data;
			} else {
				// Sets the polling period in milliseconds. The timer stays off until a converter
				// is set or capture starts.
				timerUpdate.Interval=10;
			}
		}
		/// <summary>
		/// Segmentation choice, either automatic or a fixed segment count.
		/// </summary>
		private struct SegmentationSetup
		{
			public bool Auto;
			public int Count;
			public SegmentationSetup( bool auto, int count) {
				Auto=auto;
				Count=count;
			}
		}
		/// <summary>
		/// Presets that EnumerateTimebases maps to sample counts: Low 1000, Normal 20000, High
		/// 100000, Max 10000000. UserDefined has no mapping and falls to the traced default with a
		/// count of 0. comboBoxCount_Setup does not offer it.
		/// </summary>
		public enum CountSettings {
			Low,
			Normal,
			High,
			Max,
			UserDefined
		}
		/// <summary>
		/// Reports Space as an input key so it reaches the key handlers rather than being treated
		/// as a dialog key.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if (keyData==Keys.Space)
				return true;
			return base.IsInputKey (keyData);
		}

		/// <summary>
		/// An unmodified Space toggles capture. SuppressKeyPress stops the matching KeyPress, so
		/// OnKeyPress does not toggle a second time. Space with Alt, Shift or Control does not pass
		/// this test.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(      !e.Alt && !e.Shift && !e.Control
				&&   e.KeyCode==Keys.Space )
			{
				e.SuppressKeyPress=true;
				e.Handled=true;
			
				if( running )
					Stop();
				else
					Start();
			}
			base.OnKeyDown (e);
		}
		/// <summary>
		/// Opens the device selection dialog as soon as the window first appears, so a device is
		/// picked at startup.
		/// </summary>
		protected override void OnShown(EventArgs e) {
			base.OnShown (e);
			DoEnumerate();
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			base.OnClosing (e);
		}
		/// <summary>
		/// Stops capture, then closes the device if it is open. Both failures are swallowed so
		/// base.OnClosed always runs.
		/// </summary>
		protected override void OnClosed(EventArgs e) {
			if( running ) {
				try {
					Stop();
				} catch( Exception ) {
				}
			}
			if( device!=null && device.State==DeviceStates.Open ) {
				try {
					device.Close();
				} catch( Exception ) {
				}
			}
			base.OnClosed (e);
		}
		/// <summary>
		/// Toggles capture on a space character. OnKeyDown suppresses the KeyPress for an
		/// unmodified Space, so this handles a space that arrives with a modifier, such as
		/// Shift+Space.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if(e.KeyChar==' ') {
				e.Handled=true;
				
				if(running)
					Stop();
				else
					Start();
			}
			base.OnKeyPress (e);
		}
		/// <summary>
		/// Needs a converter, and therefore a model. If any step throws, the error is reported and
		/// running stays false, leaving the toolbars editable.
		/// </summary>
		private void Start()
		{
			if(converter==null) {
				MessageBox.Show( "Please open a Converter first" );
				return;
			}
			if(!running) {
				try {
					lock( captureCountLock ) {
						// Counters are reset together under the lock, so the first rate update
						// measures from this moment.
						lastCapture=lastUpdate=DateTime.Now;
						captureCount=0;
						lastRate=0;
					}
					// Normal mode is the one timerUpdate_Tick polls, so it is selected whenever
					// the model supports it.
					if( converterModel.IsSupportedCaptureMode( CaptureModes.Normal ) )
						converterModel.CaptureMode=CaptureModes.Normal;

					if( usingThreadCapture )
						capture.Start();
					else {
						// Commit comes before converter.Start so that model edits made while
						// stopped take effect on this capture.
						converterModel.Commit();
						converter.Start();
						// The tick handler disables the timer on entry and leaves it off after a
						// stop or an error, so Start turns it back on.
						if( !timerUpdate.Enabled )
							timerUpdate.Enabled=true;
					}

					// Segment selection is locked while capturing and unlocked again by Stop.
					numericUpDownCurrentSegment.Enabled=false;
					running=true;
					labelMessage.Text="Capturing";

					// Starts the 300 ms rate display.
					timerUpdateControls.Enabled=true;
				}
				catch( Exception exc ) {
					Trace.TraceError( "MainForm.Start: " + exc.GetType().Name + " occurred when setting up converter." );
					Trace.TraceError( exc.ToString() );
					MessageBox.Show( "Could not start capturing.\n\r" + exc.ToString() );
				}
			}
		}
		/// <summary>
		/// The rate timer stops first and its label is cleared. converter.Stop is called only in
		/// Normal or Streaming mode. Errors are swallowed and running is cleared regardless, so the
		/// UI returns to the stopped state even if the device fails.
		/// </summary>
		private void Stop()
		{
			if(running) {
				try {
					timerUpdateControls.Enabled=false;
					labelUpdateRate.Text="";
					if( usingThreadCapture )
						capture.Stop();
					else {
						if( converter.Setup.CaptureMode==CaptureModes.Normal
						||  converter.Setup.CaptureMode==CaptureModes.Streaming )
						{
							converter.Stop();
						}
					}
					numericUpDownCurrentSegment.Enabled=true;
				} catch( Exception ) {
				}
				running=false;
				labelMessage.Text="Stopped";
			}
		}
		/// <summary>
		/// When capture is not running this simply starts it.
		/// </summary>
		private void Restart()
		{
			Stop();
			Start();
		}
		/// <summary>
		/// Applies model edits by cycling capture, because Start commits the model. When stopped it
		/// does nothing, and the edits are committed at the next Start.
		/// </summary>
		private void RestartIfRunning()
		{
			if(running) {
				Stop();
				Start();
			}
		}
		/// <summary>
		/// Only traces problems and never changes the signals. Each channel's Enabled flag is
		/// compared with whether its slot holds a signal.
		/// </summary>
		private void CheckGetDataReturn( XO.DeviceModel.IConverter converter, Signal[] l ) {
			// check to see for null signals and signals are being returned from disabled channels
			// although not all Converters support Converter.GetData() we only check
			// here in order to not overflow the debug message list
			if(l==null) {
				Trace.TraceError( "MainForm.timerUpdate_Tick: Converter.GetData() returned null." );
				return;
			}
			if( l.Length!=converter.Setup.Channel.Count ) {
				Trace.TraceError( "MainForm.timerUpdate_Tick: Converter.GetData().Length!=Converter.Channel.Count" );
			}
			for(int i=0; i<converter.Setup.Channel.Count; i++) {
				if( converter.Setup.Channel[i].Enabled ) {
					if( l[i]==null )
						Trace.TraceError( "MainForm.timerUpdate_Tick: " + converter.Setup.Channel[i].Name + " is enabled but returned null." );
				} else {
					if( l[i]!=null )
						Trace.TraceError( "MainForm.timerUpdate_Tick: " + converter.Setup.Channel[i].Name + " is not enabled but still returned a Signal." );
				}
			}
		}
		/// <summary>
		/// ThreadCapture may raise this off the UI thread. BeginInvoke re-posts the call to the UI
		/// thread without blocking the capture thread, and the second pass fetches and displays the
		/// data.
		/// </summary>
		private void capture_Data( object sender, EventArgs e ) {
			if( InvokeRequired )
			{
				if(capture_DataHandler==null)
					capture_DataHandler=new EventHandler( capture_Data );
				BeginInvoke( capture_DataHandler, sender, e );
				return;
			}
				
			Signal[] signal=capture.GetData();
			OnNewData( signal );
		}
		/// <summary>
		/// The polling loop. The timer is disabled on entry so no further tick fires while this one
		/// runs or shows a message box. It is re-enabled at the end only on a normal pass; a stop
		/// for no enabled channels, or any exception, leaves it off until Start.
		/// </summary>
		private void timerUpdate_Tick( object sender, EventArgs args ) {
			timerUpdate.Enabled=false;
			try {
				if( converter!=null ) {
					if( running && converter.Setup.CaptureMode==CaptureModes.Normal)
					{
						// While the converter is busy the tick does nothing and the next tick
						// checks again.
						if( !converter.Busy ) {
							converter.Setup.Save();
							Signal[] signal=converter.GetData();
							CheckGetDataReturn( converter, signal );
							lock( captureCountLock ) {
								lastCapture=DateTime.Now;
								captureCount++;
							}

							// Stopping and committing between captures applies toolbar edits made
							// since the previous capture before the converter is started again.
							if( converterModel!=null ) {
								converter.Stop();
								converterModel.Commit();
							}

							// check if any channel is still enabled
							bool allNulls=true;
							for(int i=0; i<converter.Setup.Channel.Count; i++) {
								if( converter.Setup.Channel[i].Enabled )
									allNulls=false;
							}

							if( !allNulls ) {
								converter.Start();
							}

							// signal[i] goes to signalView.Channel[i], which has six slots from
							// InitializeSignalView.
							if( signal!=null ) {
								signalView.ClearSignals();
								for( int i=0; i<signal.Length; i++ )
									signalView.Channel[i].Signal=signal[i];
							}

							if( allNulls ) {
								Stop();
								return;
							}
						}
					}
				}
				timerUpdate.Enabled=true;
			} catch( DeviceDisconnectedException ) {
				Trace.TraceInformation( "timerUpdate_Tick: Converter was disconnected." );
				try {
					// not sure why but sometime the Converter will still show as open
					// and yet throw an exception when closed
					if( device.State==DeviceStates.Open ) {
						Trace.TraceError( "timerUpdate_Tick: Converter is still showing as open." );
					}
					device.Close();
				} catch( Exception exc ) {
					Trace.TraceWarning( "timerUpdate_Tick: " + exc.GetType().Name + " while closing Converter." );
					Trace.TraceWarning( exc.ToString() );
				}
				Stop();
				converter=null;
				MessageBox.Show( this, "Converter was disconnected", ProductName );
			} catch( Exception exc ) {
				if( running ) {
					Stop();
					MessageBox.Show( this, exc.ToString(), ProductName );
				}
			}
		}
		/// <summary>
		/// The thread-capture counterpart of the tick handler's display step. Counters advance only
		/// while running. A call from the wrong thread is traced but still proceeds.
		/// </summary>
		private void OnNewData( Signal[] data )
		{
			if(InvokeRequired) {
				Trace.TraceError( "MainForm.OnNewData was called from another thread." );
				Trace.TraceError( System.Environment.StackTrace.ToString() );
			}
			// this method can only be called through thread capture
			if(running) {
				lock(captureCountLock) {
					lastCapture=DateTime.Now;
					captureCount++;
				}
			}
			
			CheckGetDataReturn( converter, data );

			if( data!=null ) {
				signalView.ClearSignals();
				for( int i=0; i<data.Length; i++ )
					signalView.Channel[i].Signal=data[i];
			}
		}

		/// <summary>
		/// Runs every 300 ms while capturing. Example: 6 captures with lastCapture 0.3 s after
		/// lastUpdate give a rate of 20/s; with lastRate 16 the average is 18. Since showTime is
		/// false and 18 &gt; 10, the label shows "Rate: 20/s". With no capture in the interval, the
		/// rate is 1/seconds since lastUpdate, such as 0.5/s after 2 s. That is shown only when
		/// lower than lastRate, with the elapsed time appended below 10/s.
		/// </summary>
		private void timerUpdateControls_Tick(object sender, EventArgs e) {
			if(!running) {
				timerUpdateControls.Enabled=false;
				return;
			}

			DateTime lastCapture;
			int count;
			double rate;
			string str;
			TimeSpan t;

			// Snapshot and reset happen under one lock, so no capture is counted twice or lost
			// between them.
			lock( captureCountLock ) {
				count=captureCount;
				lastCapture=this.lastCapture;
				captureCount=0;
			}

			if(count>0) {
				t=lastCapture-lastUpdate;
				rate=count/t.TotalSeconds;
				double avgRate=(rate+lastRate)/2;
				Trace.TraceInformation( StaticUnits.Time.ToString( t.TotalSeconds ) );

				if( (  showTime && avgRate>15
					) ||
					( !showTime && avgRate>10
					)
				) {
					str="Rate: "+Math.Round( rate ).ToString()+"/s";
					showTime=false;
				} else {
					str="Rate: "+Math.Round( avgRate ).ToString()+"/s";
					str+=" | Time: "+StaticUnits.Time.ToString( 1/avgRate );
					showTime=true;
				}
				labelUpdateRate.Text=str;

				lastUpdate=lastCapture;
				// lastRate changes only when captures arrived. During a gap, the shown rate keeps
				// falling against the last real rate.
				lastRate=rate;
			} else {
				t=DateTime.Now - lastUpdate;
				rate=1/t.TotalSeconds;
				if(rate<lastRate) {
					str="Rate: "+Math.Round(rate).ToString()+"/s";
					if(rate<10)
						str+=" | Time: "+StaticUnits.Time.ToString(t.TotalSeconds);
					labelUpdateRate.Text=str;
				}
				showTime=true;
			}
		}
		/// <summary>
		/// Setting a different reference runs OnDeviceChanged, which opens the device and may set
		/// Converter.
		/// </summary>
		private IDevice Device
		{
			get { return device; }
			set {
				if( !ReferenceEquals( device, value ) ) {
					device=value;
					OnDeviceChanged( this, null );
				}
			}
		}
		/// <summary>
		/// Setting a different reference runs OnConverterChanged, which rebuilds the model and the
		/// toolbars.
		/// </summary>
		private XO.DeviceModel.IConverter Converter
		{
			get { return converter; }
			set {
				if( !ReferenceEquals( converter, value ) ) {
					converter=value;
					OnConverterChanged( this, null );
				}
			}
		}
		/// <summary>
		/// With a device already present the user must confirm; answering No leaves everything
		/// unchanged.
		/// </summary>
		private void menuDeviceEnumerate_Click(object sender, EventArgs args) {
			if( device!=null ) {
				if( MessageBox.Show( this, "A device is already open.\nEnumerating a new device will cause any data to lost and the current device to be closed.\nAre you sure you want to continue?", Text, MessageBoxButtons.YesNo )==DialogResult.No )
					return;
			}
			DoEnumerate();
		}
		private void DoEnumerate()
		{
			// A device that fails to close is forgotten. A device that closes cleanly keeps its
			// reference until the dialog picks another one, and is opened again if it does not.
			if(device!=null) {
				try {
					if( device.State==DeviceStates.Open )
						device.Close();
				} catch( Exception ) {
					device=null;
				}
			}

			// Cancelling the dialog leaves the device field as it is.
			DeviceSelectionForm dlg=new DeviceSelectionForm();
			if( dlg.ShowDialog( this )==System.Windows.Forms.DialogResult.OK ) {
				Device=dlg.Device;
			}
			// Called explicitly because the Device setter fires only on a new reference. Choosing
			// the same device, or cancelling, still reopens the kept device.
			OnDeviceChanged( this, null );
		}
		private void segmentationForm_RefreshView() {
		}
		/// <summary>
		/// If opening fails, the error is shown and the converter and toolbars stay as they were. A
		/// device that does not implement IConverter is opened but leaves the converter unchanged.
		/// </summary>
		private void OnDeviceChanged( object sender, EventArgs args ) {
			if(device!=null) {
				try {
					if( device.State!=DeviceStates.Open )
						device.Open();
				} catch( Exception exc ) {
					MessageBox.Show( exc.GetType().Name+" thrown in while opening converter ("+device.ToString()+").\n\r"+exc.ToString(), Application.ProductName );
					return;
				}

				if(device is XO.DeviceModel.IConverter)
					Converter=(XO.DeviceModel.IConverter)device;
			}
		}

		/// <summary>
		/// The model is rebuilt from the converter's setup and the toolbars are refilled. A failure
		/// leaves the model null and is traced. ThreadCapture receives the new pair; otherwise
		/// polling is switched on.
		/// </summary>
		private void OnConverterChanged( object sender, EventArgs args )
		{
			try {
				if(converter==null) {
					converterModel=null;
				} else {
					converterModel=converter.Setup.CreateModel();
				}

				OnConverterModelChanged();
			} catch(Exception exc) {
				converterModel=null;
				Trace.TraceError( "Program_ConverterChanged: Could not get device model." );
				Trace.TraceError( exc.ToString() );
			}
			
			try {
				if( usingThreadCapture ) {
					capture.Converter=converter;
					capture.Model=converterModel;
				}
			} catch(Exception exc) {
				Trace.TraceError( "Program_ConverterChanged: Could not setup thread capture." );
				Trace.TraceError( exc.ToString() );
			}

			if(!usingThreadCapture)
				timerUpdate.Enabled=true;
		}
		private void menuFileExit_Click(object sender, System.EventArgs e) {
			Application.Exit();
		}

		private void MainForm_Load(object sender, EventArgs e) {
		}

		private void menuHelpAbout_Click(object sender, System.EventArgs e) {
			XO.AboutForm dlg=new AboutForm();
			dlg.ShowDialog( this );
		}

		/// <summary>
		/// The X range is the capture duration, count/rate. For example, 20000 samples at 100e6 per
		/// second give 0 to 200e-6 s. Each converter channel's configured range becomes its Y
		/// range. Without a converter the view autoscales instead.
		/// </summary>
		private void menuSignalViewZoomFull_Click(object sender, EventArgs args) {
			if(converter!=null) {
				signalView.RangeX=new RangeD(0, (double)converter.Setup.Acquisition.Count/converter.Setup.Acquisition.Rate);
				for(int i=0; i<converter.Setup.Channel.Count; i++)
					signalView.Channel[i].RangeY=converter.Setup.Channel[i].Range;
			} else {
				signalView.AutoScale=true;
			}
		}
		/// <summary>
		/// The file extension, compared case-insensitively, picks the format: .signals or .csv.
		/// Each of the view's channel signals is cast to Signal1. Only IOException is caught and
		/// reported.
		/// </summary>
		private void menuFileSaveSignal_Click(object sender, EventArgs args) {
			SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter="Signals (*.Signals)|*.Signals|CSV (*.csv)|*.csv|All Files (*.*)|*.*";
			if(menuFileSaveSignal_LastDirectory!="")
				dlg.InitialDirectory=menuFileSaveSignal_LastDirectory;
			if(dlg.ShowDialog( this )==DialogResult.OK) {
				string path=dlg.FileName;
				FileInfo fi=new FileInfo( path );
				menuFileSaveSignal_LastDirectory=fi.DirectoryName;

				List<Signal1> signalSet=new List<Signal1>();
				for(int i=0; i<signalView.Channel.Count; i++)
					signalSet.Add( (Signal1)signalView.Channel[i].Signal );

				try {
					switch(fi.Extension.ToLower() ) {
						case ".signals": {
							Signal.Save( path, signalSet );
							break;
						}
						case ".csv": {
							SignalExport.ToCSV( path, signalSet );
							break;
						}
						default: {
							MessageBox.Show( "File type \""+fi.Extension+"\" is not supported.", Text );
							break;
						}
					}
				} catch(IOException) {
					MessageBox.Show( "Could not write to file.\n"+path, Text );
				}
			}
		}

		/// <summary>
		/// Converts every *.Signal file, then every *.Signals file in the chosen folder, to a .csv
		/// file beside it. A file that fails to load or write is skipped silently.
		/// </summary>
		private void menuFileBatchConvert_Click(object sender, EventArgs e) {
			FolderBrowserDialog dlg=new FolderBrowserDialog();
			if( dlg.ShowDialog()==DialogResult.OK ) {
				string path=dlg.SelectedPath;
				String[] filePaths;
				filePaths=Directory.GetFiles( path, "*.Signal" );
				for(int i=0; i<filePaths.Length; i++) {
					try {
						// Replaces the suffix: "dir\a.Signal" becomes "dir\a.csv".
						string newPath=filePaths[i].Substring( 0, filePaths[i].Length-".Signal".Length )+".csv";
						Signal sig=Signal.LoadOne( filePaths[i] );
						SignalExport.ToCSV( newPath, sig.UnitX.Quantity, sig.UnitY.Quantity, sig );
					} catch(Exception) {
					}
				}
				filePaths=Directory.GetFiles( path, "*.Signals" );
				for(int i=0; i<filePaths.Length; i++) {
					try {
						string newPath=filePaths[i].Substring( 0, filePaths[i].Length-".Signals".Length )+".csv";
						Signal[] sigs=Signal.Load( filePaths[i] );
						List<Signal1> sigList=new List<Signal1>();
						foreach(Signal sig in sigs) {
							sigList.Add( (Signal1)sig );
						}
						SignalExport.ToCSV( newPath, sigList );
					} catch(Exception) {
					}
				}
			}
		}

		/// <summary>
		/// With separateAxes, each of six channels gets its own Y axis, alternating left and right;
		/// otherwise all channels share axis 0. ChannelCount is fixed at 6 here, so every nested
		/// check currently passes. They only matter if that count is lowered.
		/// </summary>
		private void InitializeSignalView( SignalView signalView, bool separateAxes )
		{
			signalView.BorderStyle=BorderStyle.FixedSingle;
			signalView.Title.Visible=false;
			signalView.LabelX.Visible=false;
			signalView.LabelY.Visible=false;
			signalView.ShowXAxis=true;
			signalView.MouseMode=SnS.Controls.SignalView.MouseModes.XY;
			signalView.MouseZooming=ScrollBars.Both;

			// Should be greater than or equal to six axes, 1 per Channel
			signalView.AxesY.Clear();
			if( separateAxes ) {
				signalView.AxesY.Add( LeftRightAlignment.Left, Color.White );
				signalView.AxesY.Add( false, LeftRightAlignment.Right, Color.White );
				signalView.AxesY.Add( false, LeftRightAlignment.Left, Color.White );
				signalView.AxesY.Add( false, LeftRightAlignment.Right, Color.White );
				signalView.AxesY.Add( false, LeftRightAlignment.Left, Color.White );
				signalView.AxesY.Add( false, LeftRightAlignment.Right, Color.White );
			} else {
				signalView.AxesY.Add( LeftRightAlignment.Left, Color.White );
			}

			// Should be greater than or equal to six channels
			signalView.ChannelCount=6;
			if( signalView.ChannelCount>0 ) {
				signalView.Channel[0].AxisYIndex=0;
				if( signalView.ChannelCount>1 ) {
					signalView.Channel[1].AxisYIndex=separateAxes ? 1 : 0;
					if( signalView.ChannelCount>2 ) {
						signalView.Channel[2].AxisYIndex=separateAxes ? 2 : 0;
						if( signalView.ChannelCount>3 ) {
							signalView.Channel[3].AxisYIndex=separateAxes ? 3 : 0;
							if( signalView.ChannelCount>4 ) {
								signalView.Channel[4].AxisYIndex=separateAxes ? 4 : 0;
								if( signalView.ChannelCount>5 ) {
									signalView.Channel[5].AxisYIndex=separateAxes ? 5 : 0;
								}
							}
						}
					}
				}
			}
			UpdateSignalViewConfig( signalView, separateAxes );
		}
		/// <summary>
		/// Applies colours from the application settings. With separateAxes, AxesY indexes 0 to 5
		/// must exist, as InitializeSignalView creates them. Each channel gets a new Pen in its
		/// channel colour.
		/// </summary>
		private void UpdateSignalViewConfig( SnS.Controls.SignalView signalView, bool separateAxes ) {
			// Update the backcolor
			signalView.BackColor=XO.Properties.Settings.Default.ChannelBackColor;
			signalView.ChannelBackColor=XO.Properties.Settings.Default.ChannelBackColor;

			signalView.Grid.Color=XO.Properties.Settings.Default.GridColor;
			signalView.XAxisColor=XO.Properties.Settings.Default.TimeBaseColor;
			if(separateAxes) {
				signalView.AxesY[0].Color=XO.Properties.Settings.Default.ChannelAColor;
				signalView.AxesY[1].Color=XO.Properties.Settings.Default.ChannelBColor;
				signalView.AxesY[2].Color=XO.Properties.Settings.Default.ChannelCColor;
				signalView.AxesY[3].Color=XO.Properties.Settings.Default.ChannelDColor;
				signalView.AxesY[4].Color=XO.Properties.Settings.Default.ChannelMath1Color;
				signalView.AxesY[5].Color=XO.Properties.Settings.Default.ChannelMath2Color;
			} else {
				signalView.AxesY[0].Color=XO.Properties.Settings.Default.TimeBaseColor;
			}
			
			if( signalView.ChannelCount>0 ) {
				signalView.Channel[0].Pen=new Pen( XO.Properties.Settings.Default.ChannelAColor );
				if( signalView.ChannelCount>1 ) {
					signalView.Channel[1].Pen=new Pen( XO.Properties.Settings.Default.ChannelBColor );
					if( signalView.ChannelCount>2 ) {
						signalView.Channel[2].Pen=new Pen( XO.Properties.Settings.Default.ChannelCColor );
						if( signalView.ChannelCount>3 ) {
							signalView.Channel[3].Pen=new Pen( XO.Properties.Settings.Default.ChannelDColor );
							if( signalView.ChannelCount>4 ) {
								signalView.Channel[4].Pen=new Pen( XO.Properties.Settings.Default.ChannelMath1Color );
								if( signalView.ChannelCount>5 ) {
									signalView.Channel[5].Pen=new Pen( XO.Properties.Settings.Default.ChannelMath2Color );
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// First clears and disables every toolbar control, so a null model leaves them empty. With
		/// a model, it subscribes handlers to the model's change events and fills the controls.
		/// Assigning SelectedItem or SelectedIndex raises the SelectedIndexChanged handlers, which
		/// write the values back into the model.
		/// </summary>
		private void OnConverterModelChanged()
		{
			try {
				comboBoxRate.Items.Clear();
				comboBoxRate.Text="";
				comboBoxRate.Enabled=false;
				comboBoxCount.Text="";
				comboBoxCount.Enabled=false;
				comboBoxRangeChannelA.Items.Clear();
				comboBoxRangeChannelA.Enabled=false;
				comboBoxCouplingChannelA.Items.Clear();
				comboBoxCouplingChannelA.Enabled=false;
				comboBoxRangeChannelB.Items.Clear();
				comboBoxRangeChannelB.Enabled=false;
				comboBoxCouplingChannelB.Items.Clear();
				comboBoxCouplingChannelB.Enabled=false;
				comboBoxRangeChannelC.Items.Clear();
				comboBoxRangeChannelC.Enabled=false;
				comboBoxCouplingChannelC.Items.Clear();
				comboBoxCouplingChannelC.Enabled=false;
				comboBoxRangeChannelD.Items.Clear();
				comboBoxRangeChannelD.Enabled=false;
				comboBoxCouplingChannelD.Items.Clear();
				comboBoxCouplingChannelD.Enabled=false;

				if(converterModel!=null) {
					converterModel.Acquisition.RateLimitsChanged+=comboBoxRate_Setup;
					converterModel.Acquisition.RateChanged+=comboBoxRate_Update;
					converterModel.Acquisition.RateChanged+=OnModel_TimeBase_Changed;
					converterModel.Acquisition.CountChanged+=OnModel_TimeBase_Changed;
					// The handlers are called once directly because the events fire only on later
					// changes.
					comboBoxRate_Setup( this, null );
					comboBoxRate_Update( this, null );
					comboBoxRate.Enabled=true;
					
					// The count presets must exist before EnumerateTimebases runs, because it
					// derives the sample count from comboBoxCount's selection.
					comboBoxCount_Setup( this, null );
					comboBoxCount_Update( this, null );
					comboBoxCount.Enabled=true;
					
					converterModel.Acquisition.RateLimitsChanged+=EnumerateTimebases;
					converterModel.Acquisition.CountLimitsChanged+=EnumerateTimebases;
					EnumerateTimebases();
					comboBoxTimebase.Enabled=true;

					// channels
					// show/hide channels that don't exist
					toolStripChannels.Visible=true;
					separatorChannelB.Visible=labelChannelB.Visible=comboBoxRangeChannelB.Visible=comboBoxCouplingChannelB.Visible=true;
					separatorChannelC.Visible=labelChannelC.Visible=comboBoxRangeChannelC.Visible=comboBoxCouplingChannelC.Visible=true;
					separatorChannelD.Visible=labelChannelD.Visible=comboBoxRangeChannelD.Visible=comboBoxCouplingChannelD.Visible=true;
					// The cascade hides trailing channels. With 2 channels, C and D are hidden
					// along with axes 2 and 3; with none, the whole channel toolbar is hidden.
					if(converterModel.Channel.Count<4) {
						separatorChannelD.Visible=false;
						labelChannelD.Visible=false;
						comboBoxRangeChannelD.Visible=false;
						comboBoxCouplingChannelD.Visible=false;
						signalView.AxesY[3].Visible=false;
						if(converterModel.Channel.Count<3) {
							separatorChannelC.Visible=false;
							labelChannelC.Visible=false;
							comboBoxRangeChannelC.Visible=false;
							comboBoxCouplingChannelC.Visible=false;
							signalView.AxesY[2].Visible=false;
							if(converterModel.Channel.Count<2) {
								separatorChannelB.Visible=false;
								labelChannelB.Visible=false;
								comboBoxRangeChannelB.Visible=false;
								comboBoxCouplingChannelB.Visible=false;
								signalView.AxesY[1].Visible=false;
								if(converterModel.Channel.Count<1) {
									toolStripChannels.Visible=false;
								}
							}
						}
					}
					if(0<converterModel.Channel.Count) {
						// Index 0 is always "Off", and OnChannelRangeChanged treats it as
						// disabling the channel; the ranges follow.
						comboBoxRangeChannelA.Items.Add( "Off" );
						foreach(VoltageRangeItem range in VoltageRangeItem.Wrap( converterModel.Channel[0].AvailableRanges ) ) {
							comboBoxRangeChannelA.Items.Add( range );
						}
						if(converterModel.Channel[0].Enabled)
							comboBoxRangeChannelA.SelectedItem=converterModel.Channel[0].Range;
						else
							comboBoxRangeChannelA.SelectedIndex=0;
						comboBoxRangeChannelA.Enabled=true;
						
						foreach( ChannelCouplingItem coupling in ChannelCouplingItem.Wrap( converterModel.Channel[0].SupportedCouplings ) ) {
							comboBoxCouplingChannelA.Items.Add( (ChannelCouplings)coupling );
						}
						comboBoxCouplingChannelA.SelectedItem=converterModel.Channel[0].Coupling;
						comboBoxCouplingChannelA.Enabled=true;

						// Keeps the range box and axis in step when the model enables or disables
						// channel A. The direct call syncs them now.
						converterModel.Channel[0].EnabledChanged+=OnModel_ChannelA_EnabledChanged;
						OnModel_ChannelA_EnabledChanged( this, null );

						if(1<converterModel.Channel.Count) {
							comboBoxRangeChannelB.Items.Add( "Off" );
							foreach(VoltageRangeItem range in converterModel.Channel[1].AvailableRanges ) {
								comboBoxRangeChannelB.Items.Add( range );
							}
							if(converterModel.Channel[1].Enabled)
								comboBoxRangeChannelB.SelectedItem=converterModel.Channel[1].Range;
							else
								comboBoxRangeChannelB.SelectedIndex=0;
							comboBoxRangeChannelB.Enabled=true;
	
							foreach(ChannelCouplings ch in converterModel.Channel[1].SupportedCouplings) {
								comboBoxCouplingChannelB.Items.Add( ch );
							}
							comboBoxCouplingChannelB.SelectedItem=converterModel.Channel[1].Coupling;
							comboBoxCouplingChannelB.Enabled=true;

							converterModel.Channel[1].EnabledChanged+=OnModel_ChannelB_EnabledChanged;
							OnModel_ChannelB_EnabledChanged( this, null );
	
							if(2<converterModel.Channel.Count) {
								comboBoxRangeChannelC.Items.Add( "Off" );
								foreach(VoltageRangeItem range in converterModel.Channel[2].AvailableRanges ) {
									comboBoxRangeChannelC.Items.Add( range );
								}
								if(converterModel.Channel[2].Enabled)
									comboBoxRangeChannelC.SelectedItem=converterModel.Channel[2].Range;
								else
									comboBoxRangeChannelC.SelectedIndex=0;
								comboBoxRangeChannelC.Enabled=true;
		
								foreach(ChannelCouplings ch in converterModel.Channel[2].SupportedCouplings) {
									comboBoxCouplingChannelC.Items.Add( ch );
								}
								comboBoxCouplingChannelC.SelectedItem=converterModel.Channel[2].Coupling;
								comboBoxCouplingChannelC.Enabled=true;

								converterModel.Channel[2].EnabledChanged+=OnModel_ChannelC_EnabledChanged;
								OnModel_ChannelC_EnabledChanged( this, null );
								
								if(3<converterModel.Channel.Count) {
									comboBoxRangeChannelD.Items.Add( "Off" );
									foreach(VoltageRangeItem range in converterModel.Channel[3].AvailableRanges ) {
										comboBoxRangeChannelD.Items.Add( range );
									}
									if(converterModel.Channel[3].Enabled)
										comboBoxRangeChannelD.SelectedItem=converterModel.Channel[3].Range;
									else
										comboBoxRangeChannelD.SelectedIndex=0;
									comboBoxRangeChannelD.Enabled=true;
			
									foreach(ChannelCouplings ch in converterModel.Channel[3].SupportedCouplings) {
										comboBoxCouplingChannelD.Items.Add( ch );
									}
									comboBoxCouplingChannelD.SelectedItem=converterModel.Channel[3].Coupling;
									comboBoxCouplingChannelD.Enabled=true;
	
									converterModel.Channel[3].EnabledChanged+=OnModel_ChannelD_EnabledChanged;
									OnModel_ChannelD_EnabledChanged( this, null );
								}
							}
						}
					}

					// if we don't enable at least one channel here
					// some devices (e.g. ETS) will act very sluggishly
					if(0<converterModel.Channel.Count && converterModel.Channel.EnabledCount==0) {
						converterModel.Channel[0].Enabled=true;
					}

					// Both toolbars start hidden, and basic triggering is shown again only when
					// the model has a trigger.
					toolStripSegmentation.Visible=false;
					toolStripBasicTriggering.Visible=false;
					
					#region Basic Triggering
					// None and Single are always offered. Auto is added unless AutoTriggerLimits
					// has both Low and Length equal to 0. Repeat is added when the limits include
					// 0, so limits from 0 to 10 offer both Auto and Repeat.
					if( converterModel.Trigger!=null ) {
						ITriggerModel trigger=converterModel.Trigger;

						comboBoxBasicTriggeringMode.Items.Clear();
						comboBoxBasicTriggeringMode.Items.Add( TriggerModes.None );
						if( trigger.AutoTriggerLimits.Low!=0 || trigger.AutoTriggerLimits.Length!=0 )
							comboBoxBasicTriggeringMode.Items.Add( TriggerModes.Auto );
						if( trigger.AutoTriggerLimits.Includes( 0.0 ) )
							comboBoxBasicTriggeringMode.Items.Add( TriggerModes.Repeat );
						comboBoxBasicTriggeringMode.Items.Add( TriggerModes.Single );
						comboBoxBasicTriggeringMode.SelectedIndex=0;

						comboBoxBasicTriggeringDirection.Items.Clear();
						comboBoxBasicTriggeringDirection.Items.Add( XO.DeviceModel.TriggerModes.Rising );
						comboBoxBasicTriggeringDirection.Items.Add( XO.DeviceModel.TriggerModes.Falling );
						comboBoxBasicTriggeringDirection.SelectedIndex=0;

						comboBoxBasicTriggeringSource.Items.Clear();
						foreach( ITriggerSource item in converterModel.Trigger.AvailableSources ) {
							comboBoxBasicTriggeringSource.Items.Add( item );
						}
						// With no trigger sources, a placeholder item is shown and all three
						// trigger boxes are disabled.
						if(comboBoxBasicTriggeringSource.Items.Count==0) {
							comboBoxBasicTriggeringSource.Items.Add( "(None available)" );
							comboBoxBasicTriggeringMode.Enabled=false;
							comboBoxBasicTriggeringDirection.Enabled=false;
							comboBoxBasicTriggeringSource.Enabled=false;
						} else {
							comboBoxBasicTriggeringMode.Enabled=true;
							comboBoxBasicTriggeringDirection.Enabled=true;
							comboBoxBasicTriggeringSource.Enabled=true;
						}
						comboBoxBasicTriggeringSource.SelectedIndex=0;
						
						toolStripBasicTriggering.Visible=true;
					}
					#endregion
				}
			} catch( Exception e ) {
				Trace.TraceError( "MainForm.OnIConverterModelChanged: Exception thrown while setting up toolbars." );
				Trace.TraceError( e.ToString() );
			}	
		}

		/// <summary>
		/// The spectrum view lives in the split container's second panel, so collapsing that panel
		/// hides it.
		/// </summary>
		private void menuViewSpectrum_Click(object sender, EventArgs e) {
			menuViewSpectrum.Checked=!menuViewSpectrum.Checked;
			fftEnabled=menuViewSpectrum.Checked;
			splitContainer1.Panel2Collapsed=!fftEnabled;
		}
		private void menuSetupTriggering_Click(object sender, EventArgs args) {
		}

		private void menuFilePreferences_Click(object sender, EventArgs e) {
		}
		/// <summary>
		/// Writes the chosen coupling into the model and restarts a running capture so Start
		/// commits it. This also fires while OnConverterModelChanged fills the box.
		/// </summary>
		private void comboBoxCouplingChannelA_SelectedIndexChanged(object sender, EventArgs e) {
			converterModel.Channel[0].Coupling=(ChannelCouplings)comboBoxCouplingChannelA.SelectedItem;
			RestartIfRunning();
		}

		private void comboBoxCouplingChannelB_SelectedIndexChanged(object sender, EventArgs e) {
			converterModel.Channel[1].Coupling=(ChannelCouplings)comboBoxCouplingChannelB.SelectedItem;
			RestartIfRunning();
		}

		private void comboBoxCouplingChannelC_SelectedIndexChanged(object sender, EventArgs e) {
			converterModel.Channel[2].Coupling=(ChannelCouplings)comboBoxCouplingChannelC.SelectedItem;
			RestartIfRunning();
		}

		private void comboBoxCouplingChannelD_SelectedIndexChanged(object sender, EventArgs e) {
			converterModel.Channel[3].Coupling=(ChannelCouplings)comboBoxCouplingChannelD.SelectedItem;
			RestartIfRunning();
		}

		private void comboBoxRangeChannelA_SelectedIndexChanged(object sender, EventArgs e) {
			OnChannelRangeChanged( (ToolStripComboBox)sender, 0 );
		}

		private void comboBoxRangeChannelB_SelectedIndexChanged(object sender, EventArgs e) {
			OnChannelRangeChanged( (ToolStripComboBox)sender, 1 );
		}

		private void comboBoxRangeChannelC_SelectedIndexChanged(object sender, EventArgs e) {
			OnChannelRangeChanged( (ToolStripComboBox)sender, 2 );
		}

		private void comboBoxRangeChannelD_SelectedIndexChanged(object sender, EventArgs e) {
			OnChannelRangeChanged( (ToolStripComboBox)sender, 3 );
		}

		/// <summary>
		/// index selects the model channel, view channel and Y axis together. "Off" disables the
		/// channel and hides its axis. A RangeD or VoltageRangeItem enables the channel, sets the
		/// model and view Y range, and shows the axis. Anything else is traced. A running capture
		/// is restarted in every case.
		/// </summary>
		private void OnChannelRangeChanged( ToolStripComboBox sender, int index ) {
			object item=sender.SelectedItem;

			if(item is string) {
				string str=(string)item;
				if(str.ToLower()=="off") {
					converterModel.Channel[index].Enabled=false;
					signalView.AxesY[index].Visible=false;
				} else {
					Trace.TraceWarning("OnChannelRangeChanged(index="+index+"): Unknown item \""+str+"\"");
				}
			} else if(item is RangeD || item is VoltageRangeItem ) {
				RangeD range=RangeD.NaN;
				if(item is RangeD) {
					range=(RangeD)item;
				} else if(item is XO.VoltageRangeItem) {
					range=(RangeD)(XO.VoltageRangeItem)item;
				}
				converterModel.Channel[index].Enabled=true;
				converterModel.Channel[index].Range=range;
				signalView.Channel[index].RangeY=range;
				signalView.AxesY[index].Visible=true;
			}
			RestartIfRunning();
		}

		private void EnumerateTimebases( object sender, EventArgs args ) {
			EnumerateTimebases();
		}

		private AquisitionSetup[] availableTimebases;
		/// <summary>
		/// For each timebase, the target rate is count/time. The model lists achievable rates
		/// upward and downward from it. Each candidate gives n = ceil(rate*time) samples, and the
		/// one whose n deviates least from count wins if the deviation is under 50%. Example: count
		/// 20000 and time 1e-3 give a target of 20e6; candidates of 20e6 and 25e6 give n = 20000
		/// (deviation 0) and 25000 (deviation 0.25), so 20e6 is kept.
		/// </summary>
		private void EnumerateTimebases()
		{
			List<AquisitionSetup> t=new List<AquisitionSetup>();

			int count=0;
			if(comboBoxCount.SelectedItem is CountSettings) {
				switch(  (CountSettings)comboBoxCount.SelectedItem ) {
					case CountSettings.Low: {
						count=1000;
						break;
					}
					case CountSettings.Normal: {
						count=20000;
						break;
					}
					case CountSettings.High: {
						count=100000;
						break;
					}
					case CountSettings.Max: {
						count=10000000;
						break;
					}
					default: {
						Trace.TraceError( "MainForm.EnumerateTimebases: Unknown setting "+comboBoxCount.SelectedItem);
						break;
					}
				}
			}
		
			for(int i=0; i<this.timebases.Length; i++) {
				double rate=count/this.timebases[i];
				List<double> r=new List<double>();
				r.AddRange( converterModel.Acquisition.EnumerateRates( rate, Directions.Up, 2 ) );
				r.AddRange( converterModel.Acquisition.EnumerateRates( rate, Directions.Down, 2 ) );
				if( r.Count>0 ) {
					// rank based on how close count come outs
					long[] n=new long[r.Count];
					double[] d=new double[r.Count];
					double min=double.PositiveInfinity;
					int index=-1;
					for(int j=0; j<r.Count; j++) {
						n[j]=(long)Math.Ceiling( r[j]*this.timebases[i] );
						d[j]=Math.Abs((double)(n[j]-count)/count);
						if(d[j]<min) {
							min=d[j];
							index=j;
						}
					}
					if(min<0.5) {
						t.Add( new AquisitionSetup( this.timebases[i], r[index], n[index] ) );
					}
				}
			}
			availableTimebases=t.ToArray();
			// The previous selection's duration, used to reselect the same timebase in the rebuilt
			// list.
			double time=captureSetup.Aquisition.Time;
			comboBoxTimebase.Items.Clear();
			for( int i=0; i<availableTimebases.Length; i++ )
				comboBoxTimebase.Items.Add( availableTimebases[i] );
			if( comboBoxTimebase.Items.Count>0 ) {
				// With a previous duration, only an exact match is reselected; without a match
				// nothing is selected. With no previous choice, the middle entry is taken, such as
				// index 10 of 20.
				if(time>0) {
					for( int i=0; i<availableTimebases.Length; i++ )
						if(availableTimebases[i].Time==time) {
							comboBoxTimebase.SelectedIndex=i;
							break;
						}
				}
				else
					comboBoxTimebase.SelectedIndex=comboBoxTimebase.Items.Count/2;
			}
		}
		/// <summary>
		/// Stores the chosen setup and pushes its rate and count into the model. The model's
		/// RateChanged and CountChanged events then update the rate text and the view's X range.
		/// </summary>
		private void comboBoxTimebase_SelectedIndexChanged(object sender, EventArgs e) {
			captureSetup.Aquisition=(AquisitionSetup)comboBoxTimebase.SelectedItem;
			converterModel.Acquisition.Rate=captureSetup.Aquisition.SamplingRate;
			converterModel.Acquisition.Count=captureSetup.Aquisition.SampleCount;
		}

		private void comboBoxRate_Setup( object sender, EventArgs args ) {
		}

		private void comboBoxRate_SelectedIndexChanged( object sender, EventArgs e ) {
		}

		/// <summary>
		/// Displays the model's current sampling rate as a formatted frequency.
		/// </summary>
		private void comboBoxRate_Update( object sender, EventArgs e ) {
			comboBoxRate.Text=StaticUnits.Frequency.ToString( converterModel.Acquisition.Rate );
		}

		/// <summary>
		/// Presets are listed largest first, and Normal is selected by default. Selecting it raises
		/// comboBoxCount_SelectedIndexChanged, which enumerates the timebases.
		/// </summary>
		private void comboBoxCount_Setup( object sender, EventArgs e ) {
			comboBoxCount.Items.Clear();
			comboBoxCount.Items.Add( CountSettings.Max );
			comboBoxCount.Items.Add( CountSettings.High );
			comboBoxCount.Items.Add( CountSettings.Normal );
			comboBoxCount.Items.Add( CountSettings.Low );
			comboBoxCount.SelectedItem=CountSettings.Normal;
		}

		/// <summary>
		/// The raw model count is written into the box only when no preset is selected.
		/// </summary>
		private void comboBoxCount_Update( object sender, EventArgs e ) {
			if(comboBoxCount.SelectedIndex==-1)
				comboBoxCount.Text=converterModel.Acquisition.Count.ToString();
		}

		/// <summary>
		/// Each preset implies a different sample count, so the timebase list is rebuilt.
		/// </summary>
		private void comboBoxCount_SelectedIndexChanged(object sender, EventArgs e) {
			EnumerateTimebases();
		}

		/// <summary>
		/// On Enter, the text is parsed as a plain integer, or failing that as a value with an SI
		/// unit prefix, then clamped by setModelCount. The box is afterwards reset to the model's
		/// count, so unparsable input simply reverts.
		/// </summary>
		private void textBoxCount_KeyDown( object sender, KeyEventArgs args ) {
			if( args.KeyCode==Keys.Return ) {
				try {
					long newValue;
					if( long.TryParse( comboBoxCount.Text, out newValue ) ) {
						setModelCount( newValue );
					} else {
						SnS.Units.Unit v;
						if( SnS.Units.StaticUnits.SIUnit.TryParse( comboBoxCount.Text, out v ) ) {
							setModelCount( (long)v.Value );
						}
					}
				} catch( Exception exc ) {
					MessageBox.Show( this, exc.Message, Application.ProductName );
				}
				comboBoxCount.Text=converterModel.Acquisition.Count.ToString();
			}
		}

		/// <summary>
		/// Clamps to the model's count limits and tells the user. For example, with limits 100 to
		/// 1000000, an input of 50 sets 100 and shows "Minimum count is 100."
		/// </summary>
		private void setModelCount(long count) {
			RangeL limits=converterModel.Acquisition.CountLimits;
			if( count<limits.Low ) {
				converterModel.Acquisition.Count=limits.Low;
				MessageBox.Show( this, "Minimum count is "+limits.Low.ToString()+".", Application.ProductName );
			} else if( count>limits.High ) {
				converterModel.Acquisition.Count=limits.High;
				MessageBox.Show( this, "Maximum count is "+limits.High.ToString()+".", Application.ProductName );
			} else {
				converterModel.Acquisition.Count=count;
			}
		}

		private void menuSignalViewZoomSignal_Click(object sender, EventArgs args) {
			signalView.AutoScale=true;
		}

		/// <summary>
		/// The Y range is the union over channels that hold a spectrum signal, measured from one
		/// ScaleX step above RangeX.Low, so the lowest bin is left out. The result is applied to
		/// channel 0 only.
		/// </summary>
		private void menuSpectrumViewZoomSignal_Click(object sender, EventArgs args) {
			RangeD[] rangeY=new RangeD[spectrumView.ChannelCount];
			RangeD range=null;
			for( int i=0; i<rangeY.Length; i++ ) {
				SignalF sigF=(SignalF)spectrumView.Channel[i].Signal;
				if(sigF!=null) {
					rangeY[i]=sigF.GetRangeY( sigF.RangeX.Low+sigF.ScaleX, sigF.RangeX.High );
					if(range==null) {
						range=rangeY[i];
					} else {
						range=range.Union( rangeY[i] );
					}
				}
			}
			if(range!=null) {
				spectrumView.Channel[0].RangeY=range;
			}
		}

		private void menuAggregation_Commit()
		{
		}
		private void menuAggregation_Update()
		{
		}
		private void textBoxAggregationBinSize_KeyDown( object sender, KeyEventArgs args )
		{
		}

		/// <summary>
		/// Null is ignored. "(Auto)" switches segmentation to automatic, an int sets a fixed count,
		/// and any other item type is traced.
		/// </summary>
		private void comboBoxSegmentation_Click(object sender, EventArgs e) {
			if( comboBoxSegmentation.SelectedItem==null )
				return;
			if( comboBoxSegmentation.SelectedItem is string && (string)comboBoxSegmentation.SelectedItem=="(Auto)") {
				segmentationSetup.Auto=true;
				return;
			}
			if( comboBoxSegmentation.SelectedItem is int ) {
				segmentationSetup.Auto=false;
				segmentationSetup.Count=(int)comboBoxSegmentation.SelectedItem;
				return;
			}
			Trace.TraceError( "MainForm.comboBoxSegmentation_Click: comboBoxSegmentation.SelectedItem is "+comboBoxSegmentation.SelectedItem.GetType() );
		}

		private void numericUpDownCurrentSegment_Update( object sender, EventArgs args )
		{
		}

		private void numericUpDownCurrentSegment_ValueChanged( object sender, EventArgs e ) {
		}

		/// <summary>
		/// Channel A also syncs its range box, choosing the model range or "Off" at index 0.
		/// Channels B to D only toggle their axis.
		/// </summary>
		private void OnModel_ChannelA_EnabledChanged( object sender, EventArgs args ) {
			IConverterChannelModel channel=converterModel.Channel[0];
			if(channel.Enabled) {
				comboBoxRangeChannelA.SelectedItem=channel.Range;
				signalView.AxesY[0].Visible=true;
			} else {
				comboBoxRangeChannelA.SelectedIndex=0;
				signalView.AxesY[0].Visible=false;
			}
		}
		private void OnModel_ChannelB_EnabledChanged( object sender, EventArgs args ) {
			signalView.AxesY[1].Visible=converterModel.Channel[1].Enabled;
		}
		private void OnModel_ChannelC_EnabledChanged( object sender, EventArgs args ) {
			signalView.AxesY[2].Visible=converterModel.Channel[2].Enabled;
		}
		private void OnModel_ChannelD_EnabledChanged( object sender, EventArgs args ) {
			signalView.AxesY[3].Visible=converterModel.Channel[3].Enabled;
		}
		/// <summary>
		/// The view's X range is the capture duration. For example, 20000 samples at 10e6 per
		/// second give 0 to 2e-3 s.
		/// </summary>
		private void OnModel_TimeBase_Changed(object sender, EventArgs args ) {
			signalView.RangeX=new RangeD(0, (double)converterModel.Acquisition.Count/converterModel.Acquisition.Rate);
		}
		private void UpdateText( string str )
		{
			string productVersion=null;

			try {
				Version version=new Version( Application.ProductVersion );
				productVersion=version.ToString( 2 );
			} catch( Exception ) {
				productVersion=Application.ProductVersion;
			}

			string text=Application.ProductName+" "+productVersion;
			if( str!=null && str!="" )
				text+=" - "+str;
			this.Text=text;
		}

		/// <summary>
		/// None disables the trigger and restarts a running capture. Repeat and Single set
		/// AutoTrigger to 0, and Auto sets it to 0.3, both enabling the trigger; those branches do
		/// not restart.
		/// </summary>
		private void comboBoxBasicTriggeringMode_SelectedIndexChanged(object sender, EventArgs e) {
			captureSetup.TriggerMode=(TriggerModes)comboBoxBasicTriggeringMode.SelectedItem;
			switch(captureSetup.TriggerMode ) {
				case TriggerModes.None: {
					converterModel.Trigger.Enabled=false;
					RestartIfRunning();
					break;
				}
				case TriggerModes.Repeat:
				case TriggerModes.Single: {
					converterModel.Trigger.AutoTrigger=0.0;
					converterModel.Trigger.Enabled=true;
					break;
				}
				case TriggerModes.Auto: {
					converterModel.Trigger.AutoTrigger=0.3;
					converterModel.Trigger.Enabled=true;
					break;
				}
				default: {
					Trace.TraceError( "comboBoxBasicTriggeringMode_SelectedIndexChanged: Unknown trigger mode: {0}", captureSetup.TriggerMode );
					break;
				}
			}
		}

		/// <summary>
		/// Passes the selected source item to the model as its trigger condition.
		/// </summary>
		private void comboBoxBasicTriggeringSource_SelectedIndexChanged(object sender, EventArgs e) {
			converterModel.Trigger.TriggerCondition=(ITriggerCondition)comboBoxBasicTriggeringSource.SelectedItem;
		}

		/// <summary>
		/// The chosen edge direction is applied to every available source with a single threshold;
		/// other sources are left untouched.
		/// </summary>
		private void comboBoxBasicTriggeringDirection_SelectedIndexChanged(object sender, EventArgs e) {
			XO.DeviceModel.TriggerModes direction=(XO.DeviceModel.TriggerModes)comboBoxBasicTriggeringDirection.SelectedItem;
			foreach( ITriggerSource src in converterModel.Trigger.AvailableSources ) {
				if(src is ITriggerSourceOneThreshold) {
					((ITriggerSourceOneThreshold)src).TriggerMode=direction;
				}
			}
		}
	}
}

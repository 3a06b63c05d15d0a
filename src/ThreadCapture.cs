/*
 * Runs continuous acquisition on a background thread. run stops the converter, commits the model
 * and starts the converter; for each completed batch it stores the signals, restarts the converter
 * and raises Data. Consumers take the batch with GetData, whose Pulse lets the worker go on, and
 * Stop sets the abort flag, wakes the worker and joins it. Converter and Model must be set before
 * Start. _lock guards signals and _thread and is held by the worker except while it raises Data or
 * waits.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using XO.DeviceModel;
using SnS.Signals;


namespace XO
{

	public class ThreadCapture
    {
        private IConverter converter = null;
        private IConverterModel model = null;
        Signal[] signals = null;

        private Thread _thread = null;
        /// <summary>
        /// Read and written only through the abort property, under _abortLock.
        /// </summary>
        private volatile bool _abort = false;    // Note: Volatility just in case, lock preferrable used.
        
        private EventHandler<EventArgs> dataHandler = null;

        public IConverter Converter { get { return converter; } set { converter = value; } }
        public IConverterModel Model { get { return model; } set { model = value; } }

        /// <summary>
        /// True while no batch is waiting, that is before the first arrives or after GetData has
        /// taken the last one.
        /// </summary>
        public bool Busy
        {
            get
            {
                try
                {
                    Monitor.Enter(_lock);
                    return signals == null;
                }
                finally { Monitor.Exit(_lock); }
            }
        }

        private object _lock = new object();
        private volatile object _abortLock = new object();

        public ThreadCapture() { }

        public void Start()
        {
            // Waits up to 500 ms for the lock, which the worker releases only while raising Data
            // or waiting for GetData; on timeout an Exception is thrown.
            if (Monitor.TryEnter(_lock, 500))
            {
                try
                {
                    // One worker at a time; _thread is cleared only by Stop, so Stop must run
                    // before the next Start.
                    if (_thread != null) { throw new InvalidOperationException("Capture is already started."); }
                    abort = false;
                    _thread = new Thread(new ThreadStart(run));
                    _thread.Start();
                }
                finally { Monitor.Exit(_lock); }
            }
            else { throw new Exception("Could not aquire lock."); }
        }

        public void Stop()
        {
            abort = true;


            // TryEnter without a timeout succeeds only while the worker waits or raises Data, and
            // the Pulse wakes a waiting worker so it sees abort; a worker mid-batch sees abort at
            // its next loop check.
            if (Monitor.TryEnter(_lock))
            {
                try { Monitor.Pulse(_lock); }
                finally { Monitor.Exit(_lock); }
            }

            // The worker gets 500 ms to finish before Thread.Abort is used; run catches the
            // resulting ThreadAbortException.
            if (!_thread.Join(500)) { Trace.TraceWarning("ThreadCapture.Stop: Have to abort thread!"); _thread.Abort(); _thread = null; }
            else { lock (_lock) { _thread = null; }}
        }

        public Signal[] GetData()
        {           
            try
            {
                Monitor.Enter(_lock);             
                Signal[] result = signals;
                signals = null;
                return result;
            }
            finally
            {
                // The Pulse in finally lets a worker blocked in Monitor.Wait go on to the next
                // batch; it fires even when no batch was waiting.
                Monitor.Pulse(_lock); 
                Monitor.Exit(_lock);
            }

        }

        private void run()
        {
            lock (_lock)
            {
                try
                {
                    converter.Stop();
                    model.Commit();
                    int enabledCount = 0;
                    for (int i = 0; i < converter.Setup.Channel.Count; i++)
                    {
                        if (converter.Setup.Channel[i].Enabled) { enabledCount++; }
                    }
                    // With no channel enabled the thread ends without starting the converter,
                    // though the finally still calls Stop.
                    if (enabledCount == 0) { return; }

                    converter.Start();

                    while (!abort)
                    {
                        // Polls every 20 ms until the converter no longer reports Busy.
                        do { Thread.Sleep(20); } while (converter.Busy);

                        // Grab samples aquired
                        signals = converter.GetData();

                        // Stop grinder completely
                        converter.Stop();
                        // Stop, Commit, Start is repeated for each batch, so the next acquisition
                        // is already running while Data handlers work on this one.
                        model.Commit();

                        // Start measurement
                        converter.Start();
                        
                        // Signal that data is ready process it
                        Monitor.Exit(_lock);
                        // The lock is released while handlers run so they can call GetData; a
                        // handler that does so clears signals and the worker then skips the wait.
                        try { OnData(null); }
                        finally { Monitor.Enter(_lock); }

                        // Wait for process to consume data
                        if (!abort && signals != null) { Monitor.Wait(_lock); }
                    }
                }
                catch (ThreadAbortException) { }
                catch (DeviceAbortException) { }
                catch (DeviceDisconnectedException) { }
                finally
                {
                    // A failing Stop during shutdown is swallowed so the worker's cleanup does not
                    // throw.
                    try { converter.Stop(); }
                    catch (Exception) { }
                }
            }
        }

        private void OnData(EventArgs args)
        {
            EventHandler<EventArgs> handler = dataHandler;
            if (handler != null) { handler(this, args); }
        }

        private bool abort
        {
            get
            {
                bool result;
                lock (_abortLock) { result = _abort; }
                return result;
            }
            set { lock (_abortLock) { _abort = value; } }
        }
        
        /// <summary>
        /// Add and remove are synchronized on the instance, and OnData copies the delegate before
        /// calling it, so subscribing during a call does not change that call's handler list.
        /// </summary>
        public event EventHandler<EventArgs> Data
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { dataHandler = (EventHandler<EventArgs>)Delegate.Combine(dataHandler, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { dataHandler = (EventHandler<EventArgs>)Delegate.Remove(dataHandler, value); }
        }

    }

}

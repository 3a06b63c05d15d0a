/*
 * Starts the application: Main sends trace output to the console unless a debugger is attached,
 * then runs MainForm on the STA thread Windows Forms requires. AquisitionSetup groups a capture's
 * duration, sampling rate and sample count; nothing here checks that they agree.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;


namespace XO
{

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (!Debugger.IsAttached) { Trace.Listeners.Add(new TextWriterTraceListener(Console.Out)); }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
    
    public struct AquisitionSetup
    {
        public double Time;
        public double SamplingRate;
        public long SampleCount;
        
        public AquisitionSetup(double time, double samplingRate, long sampleCount)
        {
            Time = time;
            SamplingRate = samplingRate;
            SampleCount = sampleCount;
        }

        public override string ToString()
        {
            // Only Time appears in the text, formatted with the SnS time unit; rate and count are
            // left out.
            return SnS.Units.StaticUnits.Time.ToString(Time);
        }
    }
}

using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XO.Tests
{
    /// <summary>
    /// Runs form code on its own STA thread, pumps its messages, answers its modal dialogs and
    /// reaches the forms' private members.
    /// </summary>
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static Ui()
        {
            // The runner's start folder is not the tests' folder, where the simulated driver lies.
            DeviceDriverManager.Initialize(AppDomain.CurrentDomain.BaseDirectory);
        }

        public static XO.DeviceModel.IDeviceEnumerator[] Drivers { get { return DeviceDriverManager.Driver; } }

        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form form in new FormCollectionCopy()) { form.Close(); }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "The form thread did not finish.");
            if (error != null) { ExceptionDispatchInfo.Capture(error).Throw(); }
        }

        /// <summary>Pumps messages until done() holds.</summary>
        public static void WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds) { throw new TimeoutException("Condition not met in time."); }
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// From now on, hands each shown form of type T to handle until handle returns true; this
        /// also runs inside the modal loops of ShowDialog and MessageBox.
        /// </summary>
        public static void When<T>(Func<T, bool> handle) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, args) =>
            {
                foreach (Form form in new FormCollectionCopy())
                {
                    if (form is T && form.Visible && timer.Enabled && handle((T)form)) { timer.Dispose(); }
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box and hands on its text.</summary>
        public static void AnswerMessage(DialogResult answer, Action<string> text)
        {
            When<Form>(form =>
            {
                FieldInfo field = form.GetType().GetField("msgbox_text", Members);
                if (field == null) { return false; }
                text((string)field.GetValue(form));
                form.DialogResult = answer;
                return true;
            });
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try { return target.GetType().GetMethod(name, Members).Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        class FormCollectionCopy : System.Collections.Generic.List<Form>
        {
            public FormCollectionCopy()
            {
                foreach (Form form in Application.OpenForms) { Add(form); }
            }
        }
    }
}

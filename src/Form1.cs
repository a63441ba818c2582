/*
 * Runs a compiled job behind a hidden form while a separate notifier window shows its progress. On
 * load, the job's events are wired, the notifier gets its own message loop on a new thread, and
 * the job runs on a further STA thread. Job callbacks arrive on the job thread and are re-invoked
 * onto the notifier's thread before they touch it. When the job finishes or is stopped from the
 * notifier, the exit code is set, a failure is shown, chosen variables are saved beside the
 * executable, and the application exits. The exit happens at once, or after the notifier closes if
 * it is still open. A lock-guarded IsNotifierOpen flag and _JobIsRunning are shared across these
 * threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Drawing;
using WinAutomation.Shared.Runtime;

namespace WinAutomation.Actions.Runtime
{
    public class Form1 : Form
    {
        public Form1(string[] args)
        {
            // Kept until Form1_Load copies them into CompiledJob.CommandLineArguments.
            _CommandLineArguments = args;
            this.Load += Form1_Load;
            // These defaults mean a stop before any step has been reported is recorded as Main,
            // step 1.
            _CurrentFunction = "Main";
            _CurrentStepNumber = 1;
            try
            {
                // Any failure to read the icon or the file name is swallowed, leaving the form's
                // default.
                this.Icon = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location);
            }
            catch
            {

            }

            try
            {
                this.Text = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            }
            catch
            {

            }

            this.ShowInTaskbar = true;
        }
        MyJob myJob;
        private delegate void Job_DisplayNotificationDelegate(string message);
        private delegate void Job_EnteringStepDelegate(string functionName, int stepNumber, string actionName, bool isWaitAction);
        private delegate void Job_JobCompletedDelegate(RunResult runResult);
        private string[] _CommandLineArguments;
        private void Job_JobCompleted(RunResult runResult)
        {
            // Cleared before marshalling, so from here on a notifier close no longer waits for the
            // job.
            _JobIsRunning = false;
            if (_FormNotifier.InvokeRequired)
            {
                // Invoke blocks the calling thread until the notifier's thread has run this method
                // again with the same result.
                _FormNotifier.Invoke(new Job_JobCompletedDelegate(Job_JobCompleted), new object[] { runResult });
            }
            else
            {
                // A failed run whose CompiledJob.ExitCode is 0 is reported as 1. A nonzero code
                // such as 5 is kept as it is.
                Environment.ExitCode = CompiledJob.ExitCode;
 

                if (runResult.RunStatus == RunStatus.Failed)
                {
                    MessageBox.Show("Error in action " + runResult.FailedAction + ": " + runResult.ErrorMessage, "'" + Path.GetFileName(Assembly.GetEntryAssembly().Location) + "' failed to complete", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    if (CompiledJob.ExitCode == 0)
                    {
                        Environment.ExitCode = 1;
                    }
                }
 
            
                // Only the variables listed in PersistentVariableNames are written. For an entry
                // assembly Report.exe the file is Report.config in the same directory, and it is
                // overwritten each time.
                if (myJob.PersistentVariableNames.Length > 0)
                {
                    string xmlOutput = new SerializedVariablesCollection(myJob.JobVariables, myJob.PersistentVariableNames, myJob.EncryptPersistent).CollectionInXml;
                    System.IO.File.WriteAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + ".config"), xmlOutput);
                }

                if (IsNotifierOpen)
                {
                    // Exit is deferred until the user closes the notifier after it shows the
                    // completion.
                    _FormNotifier.NotifierClosed += ((object sender, FormNotifier.NotifierClosedEventArgs notifierClosedEventArgs) => Application.Exit());
                    _FormNotifier.NotifyJobCompleted(runResult);
                }
                else
                {
                    Application.Exit();
                }
            }
        }

        private void Job_DisplayNotification(string message)
        {
            // Once the notifier has closed, job messages are dropped.
            if (!IsNotifierOpen) { return; }
            if (_FormNotifier.InvokeRequired)
            {
                _FormNotifier.Invoke(new Job_DisplayNotificationDelegate(Job_DisplayNotification), new object[] { message });
            }
            else
            {
                _FormNotifier.NotifyJobMessage(message);
                _FormNotifier.PlaceInBottomRightCorner();
            }
        }

        private void Notifier_StopInstance(Guid instanceId)
        {
            if (_JobThread != null )
            {
                // Acts only while the job thread is running, waiting, suspended or being
                // suspended.
                if (_JobThread.ThreadState == System.Threading.ThreadState.Running || _JobThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin || _JobThread.ThreadState == System.Threading.ThreadState.Suspended || _JobThread.ThreadState == System.Threading.ThreadState.SuspendRequested)
                {
                    // Detaching these first keeps the stopped job from reporting further steps or
                    // its own completion. Completion is then reported exactly once below as
                    // CanceledByUser, using the last recorded function and step.
                    myJob.JobCompleted -= Job_JobCompleted;
                    myJob.EnteringStep -= Job_EnteringStep;
                    myJob.OnJobStopping(new CompiledJob.JobStoppingEventArgs());
                    _JobThread.Abort();
                    Job_JobCompleted(new RunResult(RunStatus.CanceledByUser, string.Empty, _CurrentFunction, _CurrentStepNumber, null));
                }
            }

        }

        private void Notifier_Closed(object sender, FormNotifier.NotifierClosedEventArgs notifierClosedEventArgs)
        {
            IsNotifierOpen = false;

            // If the job is still running, Job_JobCompleted later finds IsNotifierOpen false and
            // exits directly.
            if (!_JobIsRunning)
            {
                Application.Exit();
            }
        }

        private void Job_EnteringStep(string functionName, int stepNumber, string actionName, bool isWaitAction)
        {
            // Because of this early return, the current function and step stop updating once the
            // notifier is closed.
            if (!IsNotifierOpen) { return; }

            if (_FormNotifier.InvokeRequired)
            {
                _FormNotifier.Invoke(new Job_EnteringStepDelegate(Job_EnteringStep), new object[] { functionName, stepNumber, actionName, isWaitAction });
            }
            else
            {
                _CurrentFunction = functionName;
                _CurrentStepNumber = stepNumber;
                _FormNotifier.LazyNotifyJobEnteringStep(functionName, stepNumber, actionName, isWaitAction);
            }
        }

        private void Job_RequestSettings(SettingsForRunningJob eventArgs, SettingsGroup settingsGroup)
        {

        }

        Object _SyncObject = new object();
        bool _IsNotifierOpen;
        /// <summary>
        /// Read and written from the form, notifier and job threads. The lockTaken pattern releases
        /// the monitor only if it was actually acquired.
        /// </summary>
        private bool IsNotifierOpen
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(_SyncObject, ref lockTaken);
                    return _IsNotifierOpen;
                }
                finally
                {
                    if (lockTaken) { System.Threading.Monitor.Exit(_SyncObject); }
                }
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(_SyncObject, ref lockTaken);
                    _IsNotifierOpen = value;
                }
                finally
                {
                    if (lockTaken) { System.Threading.Monitor.Exit(_SyncObject); }
                }


            }
        }

        private FormNotifier _FormNotifier;

        /// <summary>
        /// Order matters: handlers are attached before the job or notifier can raise events, and
        /// the flag is set before the job thread starts.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Places the host form off-screen so only the notifier is seen.
            this.Location = new Point(-3000, -3000);
            myJob = new MyJob();

            CompiledJob.CommandLineArguments = new List<string>(_CommandLineArguments);
            myJob.JobCompleted += Job_JobCompleted;
            myJob.RequestSettings += Job_RequestSettings;
            myJob.DisplayNotification += Job_DisplayNotification;
            // Loaded after the completion handler is attached and before the job runs.
            myJob.LoadPersistentVariablesForCompiledJobs();
 

            _FormNotifier = new FormNotifier(new Guid("2fae9697-e2c5-4d7b-8597-fe36adbea073"), "Weekly and montly reports (reports-host.example) [20150728.184910] [5.0.3.3972]");
            _FormNotifier.PlaceInBottomRightCorner();
            _FormNotifier.StopInstance += Notifier_StopInstance;
            _FormNotifier.NotifierClosed += Notifier_Closed;
            myJob.EnteringStep += Job_EnteringStep;
            ManualResetEvent notifierHandleCreated = new ManualResetEvent(false);
            _FormNotifier.HandleCreated += (object notifier, EventArgs handleCreatedEventArgs) => notifierHandleCreated.Set();
            // Application.Run gives the notifier its own message loop, so Invoke calls from other
            // threads are serviced there.
            Thread notifierThread = new Thread(() => { System.Windows.Forms.Application.Run(_FormNotifier); }); 
            notifierThread.Start();
            IsNotifierOpen = true;

            // The job thread waits until the notifier has its window handle, so the job's calls to
            // the notifier are marshalled onto the notifier's thread from the first step.
            _JobThread = new Thread(() => { notifierHandleCreated.WaitOne(); myJob.Execute(); });
            // The job thread uses a single-threaded apartment, like the entry thread marked
            // STAThread.
            _JobThread.SetApartmentState(ApartmentState.STA);
            _JobThread.Start();
        }

        Thread _JobThread;
        /// <summary>
        /// Starts true and is cleared only in Job_JobCompleted.
        /// </summary>
        bool _JobIsRunning = true;
        /// <summary>
        /// Updated from EnteringStep and used to report where a user stop happened.
        /// </summary>
        string _CurrentFunction;
        int _CurrentStepNumber;
    }
}

/*
 * Drives the program's windows end to end: each test builds a TestData environment, starts Form1
 * on its own STA thread through RunningProgram, and polls the notifier's text until it reaches a
 * state. It then presses the notifier's buttons and checks the exit code and the workbook on the
 * test desktop. Controls are read and clicked only through Invoke, on the thread that owns them.
 * Close reads Environment.ExitCode and then resets it to zero, because that value is shared by
 * every test in the process. The last test instead runs a copy of the assembly as a separate mono
 * process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using WinAutomation.Actions.Runtime;
using WinAutomation.Shared.Runtime;
using Xunit;

namespace Reports.Tests
{
    /// <summary>
    /// The program's windows, driven as a user would under a display (Xvfb here).
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Form1 run as Program runs it, on a UI thread of its own, with its notifier.
        /// </summary>
        private sealed class RunningProgram
        {
            /// <summary>
            /// Set by the UI thread just before Application.Run, so it stays null until that thread
            /// has run that far; tests read it only after the notifier has been found.
            /// </summary>
            public Form1 Form;
            public readonly Thread UiThread;
            public readonly FormNotifier Notifier;

            public RunningProgram()
            {
                // The form is created on the same thread that runs its message loop, with no
                // command-line arguments.
                UiThread = new Thread(() => { Form = new Form1(new string[0]); Application.Run(Form); });
                // The apartment state has to be set before Start; the WinForms message loop is
                // meant to run on an STA thread.
                UiThread.SetApartmentState(ApartmentState.STA);
                UiThread.Start();
                // Requiring IsHandleCreated matters because Invoke on a form without a handle
                // throws; reading OpenForms while the UI thread changes it may also throw, and
                // WaitFor simply asks again.
                Notifier = WaitFor(() => Application.OpenForms.OfType<FormNotifier>().FirstOrDefault(notifier => notifier.IsHandleCreated));
            }

            /// <summary>
            /// All the text the notifier shows.
            /// </summary>
            public string Shown
            {
                // Only the notifier's direct child controls are read, in their collection order;
                // the text of nested controls is not included.
                get { return (string)Notifier.Invoke(new Func<string>(() => string.Join("\n", Notifier.Controls.Cast<Control>().Select(control => control.Text)))); }
            }

            public void Press(string button)
            {
                // Single throws unless exactly one button carries this exact text, so a renamed or
                // duplicated button fails the test here.
                Notifier.Invoke(new Action(() => Notifier.Controls.OfType<Button>().Single(control => control.Text == button).PerformClick()));
            }

            /// <summary>
            /// Closes the notifier and gives the exit code the program ends with.
            /// </summary>
            public int Close()
            {
                Press("Close");
                // The UI thread ends only when Application.Run returns, so this checks that
                // closing the notifier ends the program within 20 seconds.
                Assert.True(UiThread.Join(20000));
                int exitCode = Environment.ExitCode;
                Environment.ExitCode = 0;
                return exitCode;
            }
        }

        /// <summary>
        /// The probe's first answer that is not null; a probe that throws (a form or file that is
        /// changing while it is read) is asked again.
        /// </summary>
        private static T WaitFor<T>(Func<T> probe) where T : class
        {
            // Kept so the timeout carries the probe's last failure as its inner exception.
            Exception lastException = null;
            // 1200 tries at 50 ms each come to at least one minute before giving up.
            for (int tries = 0; tries < 1200; tries++)
            {
                try
                {
                    T found = probe();
                    if (found != null) { return found; }
                }
                catch (Exception exception)
                {
                    lastException = exception;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("Waited in vain", lastException);
        }

        private static void WaitUntil(Func<bool> condition)
        {
            // Any non-null string counts as found, so a true condition ends the wait.
            WaitFor(() => condition() ? string.Empty : null);
        }

        [Fact]
        public void NotifierShowsTheStepsAndTheOutcomeAndClosingItExitsWithZero()
        {
            using (TestData data = new TestData())
            {
                RunningProgram program = new RunningProgram();
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                // The notifier's bottom-right corner must sit on the bottom-right corner of the
                // primary screen's working area.
                Assert.Equal(new Point(workingArea.Right - program.Notifier.Width, workingArea.Bottom - program.Notifier.Height), program.Notifier.Location);

                WaitUntil(() => program.Shown.Contains("Completed"));

                Assert.Contains("Main, step 6: Launch Excel", program.Shown);
                Assert.True(File.Exists(data.Workbook));
                // After completion the UI thread is still running; only closing the notifier ends
                // the program.
                Assert.True(program.UiThread.IsAlive);
                Assert.Equal(0, program.Close());
            }
        }

        [Fact]
        public void StopEndsTheJobBeforeItsNextStep()
        {
            // A weekly table of 3000 rows instead of the default 3, so the job is still inside the
            // weekly action when Stop is pressed.
            using (TestData data = new TestData(weeklyRows: 3000))
            {
                RunningProgram program = new RunningProgram();
                WaitUntil(() => program.Shown.Contains("Weekly, step 2"));

                program.Press("Stop");

                // The job's thread is a private field of Form1, read by reflection so the test can
                // wait up to 10 seconds for it to end.
                Thread jobThread = (Thread)typeof(Form1).GetField("_JobThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Form);
                Assert.True(jobThread.Join(10000));
                WaitUntil(() => program.Shown.Contains("Cancelled by user"));
                // A snapshot compared one second later proves that no further step is reported
                // after cancellation.
                string shown = program.Shown;
                Thread.Sleep(1000);
                Assert.Equal(shown, program.Shown);
                Assert.False(File.Exists(data.Workbook));
                Assert.Equal(0, program.Close());
            }
        }

        [Fact]
        public void ClosingTheNotifierWhileTheJobRunsLetsItFinishAndTheProgramExitsWithZero()
        {
            using (TestData data = new TestData(weeklyRows: 3000))
            {
                RunningProgram program = new RunningProgram();
                WaitUntil(() => program.Shown.Contains("Weekly, step 2"));
                // The workbook does not exist yet, but it does once Close returns, so closing the
                // notifier does not abandon the running job.
                Assert.False(File.Exists(data.Workbook));

                Assert.Equal(0, program.Close());
                Assert.True(File.Exists(data.Workbook));
            }
        }

        [Fact]
        public void AFailedStepIsReportedInAMessageBoxAndTheProgramExitsWithOne()
        {
            // With no weekly archive on the data server, the weekly download is answered with 404.
            using (TestData data = new TestData(withWeeklyArchive: false))
            {
                RunningProgram program = new RunningProgram();
                // The box is found by the end of its title.
                Form messageBox = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text.EndsWith("failed to complete")));

                // Mono's message box keeps its text in this field.
                string message = (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
                Assert.StartsWith("Error in action Weekly, step 6: ", message);
                Assert.Contains("(404) Not Found", message);
                // Clicks the box's only button; Single fails if it has more than one.
                messageBox.Invoke(new Action(() => messageBox.Controls.OfType<Button>().Single().PerformClick()));

                WaitUntil(() => program.Shown.Contains("Failed"));
                Assert.Equal(1, program.Close());
            }
        }

        [Fact]
        public void TheExeAloneInAnEmptyFolderRunsTheJob()
        {
            using (TestData data = new TestData())
            {
                string folder = Path.Combine(data.Root, "alone");
                Directory.CreateDirectory(folder);
                File.Copy(typeof(Form1).Assembly.Location, Path.Combine(folder, "Reports.exe"));
                // The child process gets the proxy through http_proxy because DefaultWebProxy set
                // in TestData applies only to this process; it inherits XDG_DESKTOP_DIR from this
                // process's environment.
                ProcessStartInfo start = new ProcessStartInfo("mono", "Reports.exe") { WorkingDirectory = folder, UseShellExecute = false };
                start.EnvironmentVariables["http_proxy"] = data.ProxyUrl;

                using (Process program = Process.Start(start))
                {
                    try
                    {
                        // Opening the file may throw while it is still being written, and WaitFor
                        // then tries again.
                        XLWorkbook workbook = WaitFor(() => File.Exists(data.Workbook) ? new XLWorkbook(data.Workbook) : null);
                        // The first worksheet is skipped; the remaining ones must be exactly these
                        // two, in this order.
                        Assert.Equal(new[] { "Montlhly", "Weekly" }, workbook.Worksheets.Skip(1).Select(sheet => sheet.Name));
                        Assert.False(program.HasExited);
                    }
                    finally
                    {
                        // Kill runs in finally so the child process ends even when an assertion
                        // fails, since it keeps running after it writes the workbook.
                        program.Kill();
                    }
                }
            }
        }
    }
}

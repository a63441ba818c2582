// Stand-in for the job runtime that src/ was compiled against: the small window that shows a
// running job's progress and outcome, with Stop and Close buttons (a window on a display with no
// window manager has no title bar to close it by).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinAutomation.Shared.Runtime
{
    public class FormNotifier : Form
    {
        public class NotifierClosedEventArgs : EventArgs
        {
        }

        private readonly Guid _InstanceId;
        private readonly Label _StepLabel;
        private readonly Label _MessageLabel;
        private readonly Label _OutcomeLabel;
        private readonly Button _StopButton;
        private readonly Timer _StepTimer = new Timer { Interval = 100 };
        private volatile string _EnteredStep = string.Empty;
        private readonly Control _CreatorThread = new Control();

        public event Action<Guid> StopInstance;
        public event EventHandler<NotifierClosedEventArgs> NotifierClosed;

        public FormNotifier(Guid instanceId, string title)
        {
            _InstanceId = instanceId;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(420, 120);
            AddLabel(title, 4);
            _StepLabel = AddLabel(string.Empty, 26);
            _MessageLabel = AddLabel(string.Empty, 48);
            _OutcomeLabel = AddLabel(string.Empty, 70);
            _StopButton = AddButton("Stop", 250);
            _StopButton.Click += (sender, e) => { if (StopInstance != null) { StopInstance(_InstanceId); } };
            AddButton("Close", 335).Click += (sender, e) => Close();
            _StepTimer.Tick += (sender, e) => _StepLabel.Text = _EnteredStep;
            Load += (sender, e) => _StepTimer.Start();
            // Raised on the thread that made the notifier, whose message loop the host ends from the
            // handler: Mono's Application.Exit ends only the loop of the thread it is called on.
            _CreatorThread.CreateControl();
            FormClosed += (sender, e) => _CreatorThread.BeginInvoke(new Action(() => { if (NotifierClosed != null) { NotifierClosed(this, new NotifierClosedEventArgs()); } }));
        }

        /// <summary>
        /// With no window (not yet made, or closed), calls go to the thread that made the notifier:
        /// Mono's Invoke throws for a control with no window, and its Application.Exit called from
        /// the job's thread does not always end the host's message loop.
        /// </summary>
        public new bool InvokeRequired
        {
            get { return IsHandleCreated ? base.InvokeRequired : _CreatorThread.InvokeRequired; }
        }

        public new object Invoke(Delegate method, object[] args)
        {
            return IsHandleCreated ? base.Invoke(method, args) : _CreatorThread.Invoke(method, args);
        }

        public void PlaceInBottomRightCorner()
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(workingArea.Right - Width, workingArea.Bottom - Height);
        }

        /// <summary>
        /// Records the step; the notifier's own thread shows it at its next tick, so a job may call
        /// this before the window exists.
        /// </summary>
        public void LazyNotifyJobEnteringStep(string functionName, int stepNumber, string actionName, bool isWaitAction)
        {
            _EnteredStep = functionName + ", step " + stepNumber + ": " + actionName;
        }

        public void NotifyJobMessage(string message)
        {
            _MessageLabel.Text = message;
        }

        /// <summary>
        /// Shows the outcome; the window stays until the user closes it.
        /// </summary>
        public void NotifyJobCompleted(RunResult runResult)
        {
            _StopButton.Enabled = false;
            _StepTimer.Stop();
            _StepLabel.Text = _EnteredStep;
            if (runResult.RunStatus == RunStatus.Completed) { _OutcomeLabel.Text = "Completed"; }
            else if (runResult.RunStatus == RunStatus.Failed) { _OutcomeLabel.Text = "Failed in " + runResult.FailedAction + ": " + runResult.ErrorMessage; }
            else { _OutcomeLabel.Text = "Cancelled by user at " + runResult.FailedAction; }
        }

        private Label AddLabel(string text, int top)
        {
            Label label = new Label { Text = text, Location = new Point(8, top), Size = new Size(404, 20), AutoEllipsis = true };
            Controls.Add(label);
            return label;
        }

        private Button AddButton(string text, int left)
        {
            Button button = new Button { Text = text, Location = new Point(left, 92), Size = new Size(77, 24) };
            Controls.Add(button);
            return button;
        }
    }
}

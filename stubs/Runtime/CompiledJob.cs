// Stand-in for the job runtime that src/ was compiled against: the base of a compiled job, its
// static state, events and persistent variables. Written from the calls in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WinAutomation.Shared.Runtime;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Actions.Runtime
{
    public abstract class CompiledJob
    {
        public delegate void JobFunctionDelegate(bool invokedThroughJumpstart);

        public static string WinAutomationProductVersion;
        public static int _PlaybackSpeed;
        public static Dictionary<string, JobFunctionDelegate> JobFunctionsTable = new Dictionary<string, JobFunctionDelegate>();
        /// <summary>
        /// Set by a stop request; the job checks it between steps.
        /// </summary>
        public static volatile bool JobStopRequestReceived;
        public static List<string> CommandLineArguments;
        public static int ExitCode;

        protected Dictionary<string, Variant> _Variables = new Dictionary<string, Variant>();
        protected string[] _PersistentVariableNames = new string[0];
        protected bool _EncryptPersistent;
        private string _PersistentValuesXml;

        public Dictionary<string, Variant> JobVariables { get { return _Variables; } }
        public string[] PersistentVariableNames { get { return _PersistentVariableNames; } }
        public bool EncryptPersistent { get { return _EncryptPersistent; } }

        public event Action<RunResult> JobCompleted;
        public event Action<string, int, string, bool> EnteringStep;
        public event Action<string> DisplayNotification;
        public event Action<SettingsForRunningJob, SettingsGroup> RequestSettings;

        public abstract void Execute();

        protected void OnEnteringStep(string functionName, int stepNumber, string actionName, bool isWaitAction)
        {
            Action<string, int, string, bool> handler = EnteringStep;
            if (handler != null) { handler(functionName, stepNumber, actionName, isWaitAction); }
        }

        public void OnJobStopping(JobStoppingEventArgs eventArgs)
        {
            JobStopRequestReceived = true;
        }

        protected void OnJobCompleted(int errorId, string errorMessage, string functionName, int stepNumber, Exception exception)
        {
            Action<RunResult> handler = JobCompleted;
            if (handler != null)
            {
                handler(new RunResult(errorId == 0 ? RunStatus.Completed : RunStatus.Failed, errorMessage, functionName, stepNumber, exception));
            }
        }

        /// <summary>
        /// Reads the file that the host writes at the end of a run ("&lt;exe name&gt;.config" beside the exe).
        /// </summary>
        public void LoadPersistentVariablesForCompiledJobs()
        {
            string exePath = Assembly.GetEntryAssembly().Location;
            string file = Path.Combine(Path.GetDirectoryName(exePath), Path.GetFileNameWithoutExtension(exePath) + ".config");
            _PersistentValuesXml = File.Exists(file) ? File.ReadAllText(file) : null;
        }

        protected void UpdateVariablesWithPersistentValues()
        {
            if (_PersistentValuesXml == null) { return; }
            Dictionary<string, string> values = SerializedVariablesCollection.ReadValues(_PersistentValuesXml);
            foreach (string name in _PersistentVariableNames)
            {
                if (values.ContainsKey(name)) { _Variables[name] = new TextVariant(values[name]); }
            }
        }

        public class JobStoppingEventArgs : EventArgs
        {
        }

        // A job calls its actions by class name inside this namespace, where the name alone would
        // resolve to the action's namespace; these nested classes are found first.
        protected class ExcelActions : global::WinAutomation.Actions.Runtime.ExcelActions.ExcelActions { }
        protected class FileFolderActions : global::WinAutomation.Actions.Runtime.FileFolderActions.FileFolderActions { }
        protected class WebActions : global::WinAutomation.Actions.Runtime.WebActions.WebActions { }
        protected class ZipActions : global::WinAutomation.Actions.Runtime.ZipActions.ZipActions { }
        protected class TextActions : global::WinAutomation.Actions.Runtime.TextActions.TextActions { }
    }

    public abstract class ActionRuntimeBase
    {
        /// <summary>
        /// The job that is running.
        /// </summary>
        public static CompiledJob Job;
    }
}

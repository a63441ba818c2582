// Stand-in for the job runtime that src/ was compiled against: errors, run results, settings
// and the serialized form of persistent variables. Written from the calls in src/.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Shared
{
    /// <summary>
    /// An action's failure, with the error number that the job's catch blocks check.
    /// </summary>
    public class ActionException : Exception
    {
        public ActionException(int id, string message, Exception innerException) : base(message, innerException)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }

    public class JobStoppedAbruptlyException : Exception
    {
    }
}

namespace WinAutomation.Shared.Runtime
{
    public enum RunStatus
    {
        Completed,
        Failed,
        CanceledByUser
    }

    public class RunResult
    {
        public RunResult(RunStatus runStatus, string errorMessage, string functionName, int stepNumber, Exception exception)
        {
            RunStatus = runStatus;
            ErrorMessage = errorMessage;
            FailedAction = functionName + ", step " + stepNumber;
            Exception = exception;
        }

        public RunStatus RunStatus { get; private set; }
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// The function and step the run stopped at, e.g. "Weekly, step 6".
        /// </summary>
        public string FailedAction { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class SettingsForRunningJob
    {
    }

    public class SettingsGroup
    {
    }

    /// <summary>
    /// The values of the named variables as XML, protected for the current user when encrypted.
    /// </summary>
    public class SerializedVariablesCollection
    {
        public SerializedVariablesCollection(Dictionary<string, Variant> variables, string[] names, bool encrypt)
        {
            XElement root = new XElement("Variables", new XAttribute("Encrypted", encrypt));
            foreach (string name in names)
            {
                string value = variables[name].ToString();
                if (encrypt)
                {
                    value = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
                }
                root.Add(new XElement("Variable", new XAttribute("Name", name), value));
            }
            CollectionInXml = root.ToString();
        }

        public string CollectionInXml { get; private set; }

        internal static Dictionary<string, string> ReadValues(string collectionInXml)
        {
            XElement root = XElement.Parse(collectionInXml);
            bool encrypted = (bool)root.Attribute("Encrypted");
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (XElement variable in root.Elements("Variable"))
            {
                values[(string)variable.Attribute("Name")] = encrypted
                    ? Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(variable.Value), null, DataProtectionScope.CurrentUser))
                    : variable.Value;
            }
            return values;
        }
    }
}

using System;
using System.IO;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;

namespace WinAutomation.Actions.Runtime
{
    /// <summary>
    /// Hosts the job as a single executable: referenced assemblies travel as embedded resources and
    /// are loaded into the domain before any form is created.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Must run before Form1 is constructed, since Form1 touches types from the embedded
            // assemblies.
            LoadAssembliesFromResources();

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            RunForm1(args);
        }

        // Form1 is named only here: Mono loads the types of Form1's fields when it compiles the
        // method that names it, which in Main would be before the assemblies above are loaded.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void RunForm1(string[] args)
        {
            Application.Run(new Form1(args));
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            foreach (System.Reflection.Assembly assemblyToCheck in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                // Compares only the simple name before the first comma, if any, so a loaded
                // assembly satisfies a request for any version or key.
                if (args.Name.Split(',')[0] == assemblyToCheck.GetName().Name)
                {
                    return assemblyToCheck;
                }
            }
            return null;
        }

        static void LoadAssembliesFromResources()
        {
            // Every manifest resource is tried as an assembly; resources that are not valid images
            // throw BadImageFormatException and are skipped.
            foreach (string resourceName in System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                try
                {
                    using (System.IO.Stream assemblyStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                    {
                        assemblyStream.Position = 0;
                        Byte[] assemblyByteArray = new Byte[assemblyStream.Length];
                        // A single Read call is assumed to fill the whole buffer.
                        assemblyStream.Read(assemblyByteArray, 0, assemblyByteArray.Length);
                        System.Reflection.Assembly.Load(assemblyByteArray);
                    }
                }
                catch (BadImageFormatException)
                {

                }
            }
        }


    }
}

/*
 * Runs a fixed job that builds an Excel workbook from two downloaded text data files. It prepares
 * a working folder under the desktop, launches Excel, runs a monthly and then a weekly extraction
 * that each add a worksheet, closes Excel against a workbook path inside that folder, and launches
 * Excel again on that path. Execute puts four delegates into the shared JobFunctionsTable by name
 * and starts "Main", which calls the other three through the same table. All steps share data only
 * through _Variables: each reads an entry, passes it to an action and stores the returned value
 * back under the same name.
 */
namespace WinAutomation.Actions.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WinAutomation.Actions.Runtime.ExcelActions;
    using WinAutomation.Actions.Runtime.FileFolderActions;
    using WinAutomation.Actions.Runtime.VariablesActions;
    using WinAutomation.Actions.Runtime.WebActions;
    using WinAutomation.Actions.Runtime.ZipActions;
    using WinAutomation.Actions.Runtime.TextActions;
    using WinAutomation.Shared;
    using WinAutomation.Shared.Runtime.Variants;
    
    
    /// <summary>
    /// The whole run happens inside Execute. InitializeVariables must fill _Variables before any
    /// delegate runs, because every step reads its inputs from that table by name and writes its
    /// results back under the same names. Listed action errors are rethrown and reported when
    /// Execute ends. Other action errors are absorbed, so the run continues.
    /// </summary>
    public class MyJob : CompiledJob
    {
        
        /// <summary>
        /// Static constructor, so it runs once before the first use of MyJob. The value it sets is
        /// static on CompiledJob, which means it is shared with anything else in the process that
        /// reads that member.
        /// </summary>
        static MyJob()
        {
            // A fixed version text is stored on the base type before any Execute call can run.
            CompiledJob.WinAutomationProductVersion = "5.0.1.3787";
        }
        
        /// <summary>
        /// Prepares runtime state, defines the job's four functions as closures, runs "Main" and
        /// reports the outcome. The locals nameOfFunctionUnderExecution and
        /// currentActionOfJobFunction are captured by every delegate and reassigned at each step,
        /// so when an exception reaches the catch blocks at the end they still name the function
        /// and step that was running. A stop request makes Execute return early without calling
        /// OnJobStopping or OnJobCompleted. A normal return from Main and a caught failure both
        /// call those two, in that order.
        /// </summary>
        public override void Execute()
        {
            string nameOfFunctionUnderExecution;
            int currentActionOfJobFunction;
            
            // Prepare Runtime Information
            ActionRuntimeBase.Job = this;
            // Fills _Variables before any function is defined or run, so every later lookup finds
            // its entry. The line above stores this instance in the static ActionRuntimeBase.Job
            // first, so that property holds whichever job assigned it last.
            InitializeVariables();
            // Start with no function and step 0. A failure raised before Main's first
            // OnEnteringStep assignment would therefore report a null function name and step 0.
            nameOfFunctionUnderExecution = null;
            currentActionOfJobFunction = 0;
            
            // Execute Job
            // Preparing metadata
            string failedActionFunctionName = null;
            // The failure details start at their success values: error id 0, no function, step 0,
            // an empty message and no exception. If Main returns normally, OnJobCompleted receives
            // these unchanged.
            int failedActionid = 0;
            int failedActionerrid = 0;
            string exceptionMessage = string.Empty;
            Exception lastException = null;
            
            // Function Level Runtime Setup
            CompiledJob._PlaybackSpeed = 0;

            // Prepare the JobFunctionDelegate Table
            CompiledJob.JobFunctionsTable["Main"] = delegate(bool invokedThroughJumpstart) {
                    // Main's first step. Each OnEnteringStep call also assigns the captured locals
                    // through assignment expressions inside its arguments. The function name and
                    // step number are therefore updated before the step's work starts, and they
                    // stay set if that work throws.
                    this.OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 1, "Run Function", false);
                    // Polled before and after every step. A stop request becomes
                    // JobStoppedAbruptlyException, which Execute catches and then returns. A stop
                    // therefore takes effect at the next step boundary, not in the middle of an
                    // action call.
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Runs "Variables" synchronously through the table. When it returns, desktop,
                    // downloadsfolder and excelfile are set, which both the Excel launch and the
                    // extraction functions depend on.
                    JobFunctionsTable["Variables"](false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // First Excel launch. Both extraction functions add their worksheets to the
                    // instance this step stores.
                    OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 2, "Launch Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "LaunchExcel"
                    try {
                        Variant tmpInit;
                        Variant tmpUpdate;
                        tmpInit = null;
                        // The current excelinstance value goes in by ref, and LaunchExcel's
                        // returned instance is written back on the next lines so later Excel steps
                        // use it. tmpInit is null here, so this launch gets no file path. The
                        // relaunch at step 6 passes excelfile instead.
                        tmpUpdate = Variant.CreateVariant(this._Variables["excelinstance"]);
                        ExcelActions.LaunchExcel(tmpInit, ref tmpUpdate, false, true);
                        // This write-back only happens if LaunchExcel returns. If it throws an
                        // unlisted error id, excelinstance keeps the value InitializeVariables
                        // gave it.
                        this._Variables["excelinstance"] = tmpUpdate;
                    }
                    catch (ActionException ActionException_1) {
                        // A stop requested while the action was failing takes priority over the
                        // error. The run ends quietly instead of being reported as a failed
                        // action.
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200101")
                        if ((ActionException_1.ID == 1200101)) {
                            // Only the listed error ids are rethrown. The bare throw keeps the
                            // original ActionException, which travels out through Main to
                            // Execute's ActionException handler. Any other id leaves the catch
                            // without a rethrow, so the step counts as done and the run moves on.
                            throw;
                        }
                        // errorNumberEquals("1200102")
                        if ((ActionException_1.ID == 1200102)) {
                            throw;
                        }
                    }
                    // Checked after the try as well, so a stop that arrives during a successful
                    // action also ends the run before the next step.
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 3, "Run Function", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // The monthly extraction runs before Weekly. Both empty downloadsfolder at
                    // their start, and both reuse the lists a to e, items, files and firstblock.
                    // Each must therefore finish writing its worksheet before the next function
                    // clears the folder and recreates those lists.
                    JobFunctionsTable["Monthlty"](false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 4, "Run Function", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Weekly runs second. It adds its own worksheet through the same excelinstance
                    // that Monthlty wrote to, and overwrites Monthlty's values in the shared
                    // variables.
                    JobFunctionsTable["Weekly"](false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Close step. It comes after both extraction functions, so both of their
                    // worksheet writes have already been made through the instance being closed.
                    OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 5, "Close Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CloseExcel"
                    try {
                        Variant tmpInit;
                        Variant tmpUpdate;
                        // CloseExcel receives the open instance and the excelfile path that
                        // Variables built, downloadsfolder plus \Reports.xlsx. The mode value 2 is
                        // passed as given.
                        tmpInit = this._Variables["excelinstance"];
                        tmpUpdate = this._Variables["excelfile"];
                        ExcelActions.CloseExcel(tmpInit, tmpUpdate, 2);
                        // After a successful close, excelinstance is replaced by an
                        // ExcelInstanceVariant that wraps null, so no later step keeps the closed
                        // instance. If CloseExcel throws an unlisted id, this line is skipped and
                        // the old instance stays in the table.
                        this._Variables["excelinstance"] = new ExcelInstanceVariant(null);
                    }
                    catch (ActionException ActionException_2) {
                        // Same stop-first handling as the other catches. The close errors rethrown
                        // below are 1200201 and 1200202.
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200201")
                        if ((ActionException_2.ID == 1200201)) {
                            throw;
                        }
                        // errorNumberEquals("1200202")
                        if ((ActionException_2.ID == 1200202)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Final step of Main: Excel is launched again. Main returns after this, and no
                    // step closes this second instance.
                    OnEnteringStep(nameOfFunctionUnderExecution = "Main", currentActionOfJobFunction = 6, "Launch Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "LaunchExcel"
                    try {
                        Variant tmpInit;
                        Variant tmpUpdate;
                        // This time excelfile is the init value and the first flag is true, unlike
                        // step 2. The launch is therefore given the same workbook path that
                        // CloseExcel received at step 5.
                        tmpInit = this._Variables["excelfile"];
                        tmpUpdate = Variant.CreateVariant(this._Variables["excelinstance"]);
                        ExcelActions.LaunchExcel(tmpInit, ref tmpUpdate, true, true);
                        // The new instance replaces the null placeholder stored at step 5. When
                        // step 5 failed with an unlisted id, the old instance was the ref input
                        // here.
                        this._Variables["excelinstance"] = tmpUpdate;
                    }
                    catch (ActionException ActionException_3) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200101")
                        if ((ActionException_3.ID == 1200101)) {
                            throw;
                        }
                        // errorNumberEquals("1200102")
                        if ((ActionException_3.ID == 1200102)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                };
            // Sets up the shared paths: it finds the desktop folder, creates Temp under it as the
            // working folder, empties that folder and derives the workbook path inside it. Every
            // later function reads downloadsfolder, so Main runs this one first.
            CompiledJob.JobFunctionsTable["Variables"] = delegate(bool invokedThroughJumpstart) {
                    // Step 1 of Variables. It has no try block around it, so any exception from
                    // GetSpecialFolder goes straight out to Execute's handlers.
                    this.OnEnteringStep(nameOfFunctionUnderExecution = "Variables", currentActionOfJobFunction = 1, "Get Special Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    Variant tmpInOut = Variant.CreateVariant(this._Variables["desktop"]);
                    // Environment.SpecialFolder.DesktopDirectory is cast to its int value for the
                    // action. The folder comes back through the ref argument and is stored as
                    // desktop on the next line.
                    FileFolderActions.GetSpecialFolder(ref tmpInOut, (int)Environment.SpecialFolder.DesktopDirectory);
                    this._Variables["desktop"] = tmpInOut;
                    
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    OnEnteringStep(nameOfFunctionUnderExecution = "Variables", currentActionOfJobFunction = 2, "Create Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateFolder"
                    try {
                        Variant tmpInit;
                        Variant tmpFolderName;
                        Variant tmpNewfolderVar;
                        // The parent folder is desktop and the new folder's name is the fixed text
                        // Temp. The folder value CreateFolder returns through its ref argument
                        // becomes downloadsfolder. Every download, extraction and the workbook
                        // path use that value.
                        tmpInit = this._Variables["desktop"];
                        tmpFolderName = new TextVariant("Temp");
                        tmpNewfolderVar = Variant.CreateVariant(this._Variables["downloadsfolder"]);
                        FileFolderActions.CreateFolder(tmpInit, tmpFolderName, ref tmpNewfolderVar);
                        this._Variables["downloadsfolder"] = tmpNewfolderVar;
                    }
                    catch (ActionException ActionException_4) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1050101")
                        if ((ActionException_4.ID == 1050101)) {
                            // Ids 1050101 and 1050102 end the run. Any other CreateFolder error is
                            // absorbed. In that case downloadsfolder keeps the value
                            // InitializeVariables gave it, and every later folder step receives
                            // that value.
                            throw;
                        }
                        // errorNumberEquals("1050102")
                        if ((ActionException_4.ID == 1050102)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // The working folder is emptied once here. Each extraction function empties it
                    // again before it downloads.
                    OnEnteringStep(nameOfFunctionUnderExecution = "Variables", currentActionOfJobFunction = 3, "Empty Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "EmptyFolder"
                    try {
                        Variant tmpIn;
                        tmpIn = this._Variables["downloadsfolder"];
                        FileFolderActions.EmptyFolder(tmpIn);
                    }
                    catch (ActionException ActionException_5) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1")
                        if ((ActionException_5.ID == 1)) {
                            // Only ActionException id 1 is rethrown after EmptyFolder. Other ids
                            // are absorbed, and the run continues with whatever the folder still
                            // holds.
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Builds the workbook path. This step has no try block, so an error from the
                    // concatenation or from SetVariable reaches Execute directly.
                    OnEnteringStep(nameOfFunctionUnderExecution = "Variables", currentActionOfJobFunction = 4, "Set Variable", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SetVariable"
                    Variant tmpValue = (new TextVariant("") + this._Variables["downloadsfolder"]) + new TextVariant("\\Reports.xlsx");
                    // The value above joins an empty text, downloadsfolder and \Reports.xlsx. For
                    // example, a downloadsfolder of D:\Desk\Temp gives D:\Desk\Temp\Reports.xlsx.
                    // The backslash comes from the suffix, so a folder value that already ends in
                    // one gives a doubled backslash.
                    Variant tmpIn_2 = Variant.CreateVariant(this._Variables["excelfile"]);
                    Variables.SetVariable(tmpValue, ref tmpIn_2);
                    // excelfile lives inside downloadsfolder. Monthlty and Weekly both run
                    // EmptyFolder on that same folder before Main reaches CloseExcel.
                    this._Variables["excelfile"] = tmpIn_2;
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                };
            // Builds the "Weekly" worksheet. It downloads and unzips the weekly data file, cuts
            // the data table out of the text, splits each table line on whitespace into five
            // column lists, and writes those lists to rows 1 to 5. The steps repeat Monthlty's
            // with a different download address, a different end marker for the table, and a
            // different sheet name.
            CompiledJob.JobFunctionsTable["Weekly"] = delegate(bool invokedThroughJumpstart) {
                    // This is a local alias for the job instance. It and this refer to the same
                    // object, so the delegate's mix of both reads and writes one _Variables table.
                    MyJob This = this;
                    // Emptying downloadsfolder first matters for step 8. The *.txt listing takes
                    // its first entry, so the text file Monthlty extracted must be gone, or it
                    // could be read in place of the weekly one.
                    this.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 1, "Empty Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "EmptyFolder_2"
                    try {
                        Variant tmpIn;
                        tmpIn = This._Variables["downloadsfolder"];
                        FileFolderActions.EmptyFolder(tmpIn);
                    }
                    catch (ActionException ActionException_6) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1")
                        if ((ActionException_6.ID == 1)) {
                            // Only id 1 is rethrown. If the folder cannot be emptied for another
                            // reason, the run continues and the later listing may also see older
                            // files.
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Download step. Its result is the archive that the unzip step extracts.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 6, "Download from Web", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "DownloadFromWeb"
                    try {
                        Variant tmpInit;
                        Variant tmpSpecifyUserAgent;
                        Variant tmpAuthentication;
                        Variant tmpDownloadLocation;
                        Variant tmpSavedToProperty;
                        Variant tmpProxyHost;
                        Variant tmpProxyPort;
                        Variant tmpDownloadedFiles;
                        Variant[] tmpRequestCustomHeaderNames;
                        Variant[] tmpRequestCustomHeaderValues;
                        bool[] tmpRequestCustomHeaders;
                        // The source is a fixed zip address, and the text on the next line is sent
                        // as the user-agent value.
                        tmpInit = new TextVariant("http://mba.tuck.dartmouth.edu/pages/faculty/ken.french/ftp/F-F_Research_Data_Factors_weekly_TXT.zip");
                        tmpSpecifyUserAgent = new TextVariant("Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.1.21) Gecko/20100312 Firefox/3.6");
                        // No authentication, no saved-to property and no proxy host. The proxy
                        // port is null going in but is passed by ref, so the action may replace
                        // it.
                        tmpAuthentication = null;
                        // The download is saved into the working folder that step 1 just emptied.
                        tmpDownloadLocation = This._Variables["downloadsfolder"];
                        tmpSavedToProperty = null;
                        tmpProxyHost = null;
                        tmpProxyPort = null;
                        tmpDownloadedFiles = Variant.CreateVariant(This._Variables["downloadedfile"]);
                        // All three custom-header arrays are empty, so the request carries no
                        // extra headers.
                        tmpRequestCustomHeaderNames = new Variant[0];
                        tmpRequestCustomHeaderValues = new Variant[0];
                        tmpRequestCustomHeaders = new bool[0];
                        // The remaining literals, including 30 and "GET", are passed as given. The
                        // downloaded file comes back through the ref tmpDownloadedFiles argument.
                        WebActions.DownloadFromWeb(tmpInit, tmpSpecifyUserAgent, tmpAuthentication, tmpDownloadLocation, tmpSavedToProperty, tmpProxyHost, ref tmpProxyPort, ref tmpDownloadedFiles, false, true, false, 30, "GET", true, true, false, true, "", "", tmpRequestCustomHeaderNames, tmpRequestCustomHeaderValues, tmpRequestCustomHeaders);
                        // If the download throws an unlisted id, this write-back is skipped.
                        // downloadedfile then keeps Monthlty's value, whose file step 1 of this
                        // function emptied from the folder, and the unzip step receives that old
                        // path.
                        This._Variables["downloadedfile"] = tmpDownloadedFiles;
                    }
                    catch (ActionException ActionException_7) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200101")
                        if ((ActionException_7.ID == 1200101)) {
                            throw;
                        }
                        // errorNumberEquals("1200102")
                        if ((ActionException_7.ID == 1200102)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Unzip step. It puts the archive's contents in the same folder as the
                    // archive.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 7, "Unzip Files", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "UnzipFiles"
                    try {
                        Variant tmpZipFilepath;
                        Variant tmpExtractLocation;
                        Variant tmpZipPassword;
                        Variant tmpExtractedFiles;
                        tmpZipFilepath = This._Variables["downloadedfile"];
                        tmpExtractLocation = This._Variables["downloadsfolder"];
                        tmpZipPassword = new TextVariant("");
                        // tmpExtractedFiles is passed by value and never stored, so the extracted
                        // names are not kept. The next steps find the text file by listing the
                        // folder instead. The last string argument is passed as given.
                        tmpExtractedFiles = new TextVariant("");
                        ZipActions.UnzipFiles(tmpZipFilepath, tmpExtractLocation, tmpZipPassword, tmpExtractedFiles, "173f781f2ca7c74c");
                    }
                    catch (ActionException ActionException_8) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1070201")
                        if ((ActionException_8.ID == 1070201)) {
                            // The unzip error ids 1070201 to 1070204 are rethrown. Any other id is
                            // absorbed, and the listing that follows works on whatever the folder
                            // holds.
                            throw;
                        }
                        // errorNumberEquals("1070202")
                        if ((ActionException_8.ID == 1070202)) {
                            throw;
                        }
                        // errorNumberEquals("1070203")
                        if ((ActionException_8.ID == 1070203)) {
                            throw;
                        }
                        // errorNumberEquals("1070204")
                        if ((ActionException_8.ID == 1070204)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Lists the text files in the working folder. The archive itself does not
                    // match the *.txt pattern.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 8, "Get Files in Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "GetFilesInFolder2"
                    try {
                        Variant tmpFolder;
                        Variant tmpSearchPattern;
                        Variant tmpRetrievedFiles;
                        tmpFolder = This._Variables["downloadsfolder"];
                        tmpSearchPattern = new TextVariant("*.txt");
                        tmpRetrievedFiles = Variant.CreateVariant(This._Variables["files"]);
                        // All three sort slots are "No Sort", so the order of files is whatever
                        // order the action returns. Because the folder was emptied at step 1, the
                        // matches should be only this archive's text files.
                        FileFolderActions.GetFilesInFolder2(tmpFolder, tmpSearchPattern, ref tmpRetrievedFiles, false, "No Sort", false, "No Sort", false, "No Sort", false);
                        This._Variables["files"] = tmpRetrievedFiles;
                    }
                    catch (ActionException ActionException_9) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1040501")
                        if ((ActionException_9.ID == 1040501)) {
                            throw;
                        }
                        // errorNumberEquals("1040502")
                        if ((ActionException_9.ID == 1040502)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Picks the file to read. This step has no try block.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 9, "Set Variable", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SetVariable_2"
                    Variant tmpValue = This._Variables["files"][new NumericVariant(0)];
                    // The value above is element 0 of files, so exactly one text file is read even
                    // if the archive held several. What an empty list gives at index 0 depends on
                    // the list indexer, and no catch surrounds this step.
                    Variant tmpTextFile = Variant.CreateVariant(This._Variables["textfile"]);
                    Variables.SetVariable(tmpValue, ref tmpTextFile);
                    This._Variables["textfile"] = tmpTextFile;
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 10, "Read Text from File", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ReadTextFromFile"
                    try {
                        Variant tmpFilepath;
                        Variant tmpFileContents;
                        // The file is read into filecontents_l, which InitializeVariables created
                        // as a ListVariant<TextVariant>. The true and 0 arguments are passed as
                        // given.
                        tmpFilepath = This._Variables["textfile"];
                        tmpFileContents = Variant.CreateVariant(This._Variables["filecontents_l"]);
                        FileFolderActions.ReadTextFromFile(tmpFilepath, ref tmpFileContents, true, 0);
                        This._Variables["filecontents_l"] = tmpFileContents;
                    }
                    catch (ActionException ActionException_10) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1040701")
                        if ((ActionException_10.ID == 1040701)) {
                            // Read errors 1040701 to 1040703 are rethrown. With any other id,
                            // filecontents_l keeps its previous value, which in Weekly is the
                            // monthly file's contents.
                            throw;
                        }
                        // errorNumberEquals("1040702")
                        if ((ActionException_10.ID == 1040702)) {
                            throw;
                        }
                        // errorNumberEquals("1040703")
                        if ((ActionException_10.ID == 1040703)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Join step. It turns the read result back into one text for the regex.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 11, "Join Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "JoinText"
                    {
                        Variant tmpListOfTexts;
                        Variant tmpSpecifySeparator;
                        Variant tmpJoinedText;
                        tmpListOfTexts = This._Variables["filecontents_l"];
                        tmpSpecifySeparator = null;
                        tmpJoinedText = Variant.CreateVariant(This._Variables["filecontents"]);
                        // Joins filecontents_l into the single text filecontents, with a null
                        // separator and the mode arguments 1, 2 and 1. The parse step below runs
                        // its pattern over that whole text. This join has no try block.
                        TextActions.JoinText(tmpListOfTexts, tmpSpecifySeparator, ref tmpJoinedText, 1, 2, 1);
                        This._Variables["filecontents"] = tmpJoinedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Extracts the weekly table body from the joined file text into firstblock.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 12, "Parse Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ParseText"
                    try {
                        Variant tmpText;
                        Variant tmpRegularExpression;
                        Variant tmpGroupNumber;
                        Variant tmpXMLresults;
                        Variant tmpFirstmatch;
                        tmpText = This._Variables["filecontents"];
                        tmpRegularExpression = new TextVariant("(?<=from\\sIbbotson\\sand\\sAssociates\\,?\\sInc\\.\\r\\n)(.|\\n)*?(?=\\r\\nCopyright)");
                        tmpGroupNumber = new NumericVariant(0);
                        tmpXMLresults = null;
                        tmpFirstmatch = Variant.CreateVariant(This._Variables["firstblock"]);
                        // Group 0 means the whole match. The first match comes back through
                        // tmpFirstmatch and becomes firstblock. tmpXMLresults starts as null and
                        // its output is not stored.
                        TextActions.ParseText(tmpText, tmpRegularExpression, tmpGroupNumber, ref tmpXMLresults, ref tmpFirstmatch, true, true, true);
                        This._Variables["firstblock"] = tmpFirstmatch;
                    }
                    catch (ActionException ActionException_11) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1")
                        if ((ActionException_11.ID == 1)) {
                            // Only id 1 is rethrown. For any other ParseText error, firstblock
                            // keeps its previous value, which in Weekly is the last text Monthlty
                            // stored there.
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // First trim of the extracted block, before it is split.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 13, "Trim Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "TrimText"
                    {
                        Variant tmpText;
                        Variant tmpTrimmedText;
                        tmpText = This._Variables["firstblock"];
                        tmpTrimmedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // Trims firstblock in place: the same name is read and written back. The
                        // mode value 2 is passed as given.
                        TextActions.TrimText(tmpText, ref tmpTrimmedText, 2);
                        This._Variables["firstblock"] = tmpTrimmedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // The split, join, replace, trim and split that follow reshape the block. The
                    // end result is the line list that the loop walks.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 14, "Split Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SplitText"
                    {
                        Variant tmpText;
                        Variant tmpSeparator;
                        Variant tmpResults;
                        tmpText = This._Variables["firstblock"];
                        tmpSeparator = null;
                        tmpResults = Variant.CreateVariant(This._Variables["firstblock_l"]);
                        // Splits firstblock into firstblock_l with no separator variant and the
                        // arguments 1, 2, 1 and false. The second split at step 18 uses the same
                        // arguments, so both produce the same kind of list.
                        TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 1, 2, 1, false);
                        This._Variables["firstblock_l"] = tmpResults;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Joins the list back into one text so the header-removal regex at step 16
                    // runs over the whole block again.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 15, "Join Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "JoinText_2"
                    {
                        Variant tmpListOfTexts;
                        Variant tmpSpecifySeparator;
                        Variant tmpJoinedText;
                        tmpListOfTexts = This._Variables["firstblock_l"];
                        tmpSpecifySeparator = null;
                        tmpJoinedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // The null separator and the arguments 1, 2 and 1 are the same ones used
                        // for the whole file at step 11.
                        TextActions.JoinText(tmpListOfTexts, tmpSpecifySeparator, ref tmpJoinedText, 1, 2, 1);
                        This._Variables["firstblock"] = tmpJoinedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Removes the explanatory paragraph at the top of the block by replacing it
                    // with empty text.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 16, "Replace Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ReplaceText"
                    {
                        Variant tmpText;
                        Variant tmpRegularExpression;
                        Variant tmpReplacementText;
                        Variant tmpReplacedText;
                        tmpText = This._Variables["firstblock"];
                        // Matches a line that starts with This file, then a line that starts with
                        // The, then an empty line, then any whitespace and one more line, each
                        // ended by CRLF. For example, "This file A\r\nThe B\r\n\r\n  C\r\nD"
                        // becomes "D". The \s* can also consume further empty lines before that
                        // last line.
                        tmpRegularExpression = new TextVariant("This\\sfile.*?\\r\\nThe.*?\\r\\n\\r\\n\\s*.*\\r\\n");
                        tmpReplacementText = new TextVariant("");
                        tmpReplacedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // The replacement is empty text, so the matched lines are simply deleted.
                        // The boolean arguments are passed as given.
                        TextActions.ReplaceText(tmpText, tmpRegularExpression, tmpReplacementText, ref tmpReplacedText, true, false, true);
                        This._Variables["firstblock"] = tmpReplacedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Trims again, so any whitespace left at the start by the removal does not
                    // become an empty or indented first element.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 17, "Trim Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "TrimText_2"
                    {
                        Variant tmpText;
                        Variant tmpTrimmedText;
                        tmpText = This._Variables["firstblock"];
                        tmpTrimmedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        TextActions.TrimText(tmpText, ref tmpTrimmedText, 2);
                        This._Variables["firstblock"] = tmpTrimmedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Final split. The list stored here is what the prefix step edits and the loop
                    // iterates.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 18, "Split Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SplitText_2"
                    {
                        Variant tmpText;
                        Variant tmpSeparator;
                        Variant tmpResults;
                        tmpText = This._Variables["firstblock"];
                        tmpSeparator = null;
                        tmpResults = Variant.CreateVariant(This._Variables["firstblock_l"]);
                        // After this step, firstblock_l holds one element per piece that SplitText
                        // produced from the cleaned block.
                        TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 1, 2, 1, false);
                        This._Variables["firstblock_l"] = tmpResults;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Prefixes the first element. No try block surrounds this step.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 19, "Set Variable", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SetVariable_3"
                    Variant tmpValue_2 = (new TextVariant("") + new TextVariant("_    ")) + This._Variables["firstblock_l"][new NumericVariant(0)];
                    // tmpValue_2 above is "_    " put in front of element 0 of firstblock_l. For
                    // example, an element "X Y Z W" becomes "_    X Y Z W", so when the loop
                    // splits it on \s+, its first token is "_" and X moves to index 1, which feeds
                    // list b.
                    Variant tmpIn_2 = Variant.CreateVariant(This._Variables["firstblock_l"][new NumericVariant(0)]);
                    Variables.SetVariable(tmpValue_2, ref tmpIn_2);
                    // The indexer setter writes the prefixed text back into element 0 of the list
                    // that firstblock_l holds. No separate list is created.
                    This._Variables["firstblock_l"][new NumericVariant(0)] = tmpIn_2;
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Steps 20 to 24 recreate the five column lists a to e before they are filled.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 20, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList"
                    {
                        Variant tmpListVariable;
                        // a takes the list that CreateNewList returns through its ref argument.
                        // Monthlty filled these names earlier in the run, so this reset keeps the
                        // weekly tokens from being appended after the monthly ones.
                        tmpListVariable = Variant.CreateVariant(This._Variables["a"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["a"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 21, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_2"
                    {
                        Variant tmpListVariable;
                        // b holds token index 1 of each line and is written to row 2.
                        tmpListVariable = Variant.CreateVariant(This._Variables["b"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["b"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 22, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_3"
                    {
                        Variant tmpListVariable;
                        // c holds token index 2 of each line and is written to row 3.
                        tmpListVariable = Variant.CreateVariant(This._Variables["c"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["c"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 23, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_4"
                    {
                        Variant tmpListVariable;
                        // d holds token index 3 of each line and is written to row 4.
                        tmpListVariable = Variant.CreateVariant(This._Variables["d"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["d"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 24, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_5"
                    {
                        Variant tmpListVariable;
                        // e holds token index 4 of each line and is written to row 5.
                        tmpListVariable = Variant.CreateVariant(This._Variables["e"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["e"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Loop over the table lines. The body never writes firstblock_l, so the loop
                    // walks the list exactly as step 19 left it.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 25, "For Each", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    foreach (object tmpVal in This._Variables["firstblock_l"]) {
                        // Each element is wrapped as a Variant in currentline, replacing the
                        // previous pass's value before the split reads it.
                        This._Variables["currentline"] = Variant.CreateVariant(tmpVal);
                        
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Breaks one line into tokens.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 26, "Split Text", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "SplitText_3"
                        {
                            Variant tmpText;
                            Variant tmpSeparator;
                            Variant tmpResults;
                            tmpText = This._Variables["currentline"];
                            // The separator text is \s+ and the arguments are 2, 0, 1 and true. If
                            // the pattern is applied as a regular expression, "_    X Y Z W" gives
                            // the items "_", "X", "Y", "Z" and "W".
                            tmpSeparator = new TextVariant("\\s+");
                            tmpResults = Variant.CreateVariant(This._Variables["items"]);
                            // items is overwritten on every pass, so only the current line's
                            // tokens are ever in it.
                            TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 2, 0, 1, true);
                            This._Variables["items"] = tmpResults;
                        }
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Steps 27 to 31 append items 0 to 4 of the current line to a to e. After
                        // the loop, each list holds one token position from every line, in line
                        // order. These steps read up to index 4, so every line is expected to
                        // split into at least five tokens. None of these steps has a try block.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 27, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList"
                        Variables.AddItemToList(This._Variables["a"], This._Variables["items"][new NumericVariant(0)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 1 goes to b.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 28, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_2"
                        Variables.AddItemToList(This._Variables["b"], This._Variables["items"][new NumericVariant(1)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 2 goes to c.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 29, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_3"
                        Variables.AddItemToList(This._Variables["c"], This._Variables["items"][new NumericVariant(2)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 3 goes to d.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 30, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_4"
                        Variables.AddItemToList(This._Variables["d"], This._Variables["items"][new NumericVariant(3)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 4 goes to e. Tokens at index 5 or higher are not kept.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 31, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_5"
                        Variables.AddItemToList(This._Variables["e"], This._Variables["items"][new NumericVariant(4)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // This only reports the End Loop step. The closing brace below is what
                        // moves on to the next line.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 32, "End Loop", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                    }
                    // Reached once all lines are processed, or at once when firstblock_l is empty.
                    // In that case the lists stay empty and the writes below get empty lists.
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Adds the Weekly sheet through the instance opened at Main's step 2.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 33, "Add New Worksheet", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "AddNewWorksheet"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpWorksheetname;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpWorksheetname = new TextVariant("Weekly");
                        // The writes below pass only the instance, a row and a column, with no
                        // sheet. Where they land depends on which sheet the instance treats as
                        // current after this call. The true flag is passed as given.
                        ExcelActions.AddNewWorksheet(tmpExcelInstance, tmpWorksheetname, true);
                    }
                    catch (ActionException ActionException_12) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200401")
                        if ((ActionException_12.ID == 1200401)) {
                            throw;
                        }
                        // errorNumberEquals("1200402")
                        if ((ActionException_12.ID == 1200402)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Steps 34 to 38 write a to e to rows 1 to 5, each starting at column 1.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 34, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(1);
                        tmpColumnNumber = new NumericVariant(1);
                        tmpValuesCollection = This._Variables["a"];
                        // List a goes in at row 1, column 1. If WriteToExcel lays a list out along
                        // the row, the n-th table line's tokens end up in column n, rows 1 to 5,
                        // so the text's lines become the sheet's columns.
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_13) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_13.ID == 1200701)) {
                            // Only write error 1200701 is rethrown. Any other write error leaves
                            // that row unwritten, and the run continues with the next row.
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 35, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_2"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(2);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 2 gets list b, the second token of every line.
                        tmpValuesCollection = This._Variables["b"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_14) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_14.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 36, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_3"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(3);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 3 gets list c.
                        tmpValuesCollection = This._Variables["c"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_15) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_15.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 37, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_4"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(4);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 4 gets list d.
                        tmpValuesCollection = This._Variables["d"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_16) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_16.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 38, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_5"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(5);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 5 gets list e, the last of the five token positions.
                        tmpValuesCollection = This._Variables["e"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_17) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_17.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Runs after all five lists are written.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Weekly", currentActionOfJobFunction = 39, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_6"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(1);
                        tmpColumnNumber = new NumericVariant(1);
                        // An empty text is written at row 1, column 1. List a was laid out from
                        // that cell, and its first item is the "_" token from the prefixed first
                        // line, so this write blanks it.
                        tmpValuesCollection = new TextVariant("");
                        // Same error handling as the list writes: only 1200701 stops the run.
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_18) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_18.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                };
            // Same pipeline as Weekly, run before it by Main, for the monthly data file. It
            // differs in the download address, in the end marker of the table regex, and in the
            // worksheet name, "Montlhly". It leaves downloadedfile, files, textfile, filecontents,
            // firstblock and a to e filled, and Weekly overwrites them.
            CompiledJob.JobFunctionsTable["Monthlty"] = delegate(bool invokedThroughJumpstart) {
                    // Local alias of the same instance, used like the one in Weekly.
                    MyJob This = this;
                    // Clears downloadsfolder so the *.txt listing at step 6 sees only what this
                    // function's archive extracts.
                    this.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 1, "Empty Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "EmptyFolder_3"
                    try {
                        Variant tmpIn;
                        tmpIn = This._Variables["downloadsfolder"];
                        // Only id 1 from this call is rethrown, as in the other EmptyFolder steps.
                        FileFolderActions.EmptyFolder(tmpIn);
                    }
                    catch (ActionException ActionException_19) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1")
                        if ((ActionException_19.ID == 1)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Downloads the monthly archive into the working folder.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 4, "Download from Web", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "DownloadFromWeb_2"
                    try {
                        Variant tmpInit;
                        Variant tmpSpecifyUserAgent;
                        Variant tmpAuthentication;
                        Variant tmpDownloadLocation;
                        Variant tmpSavedToProperty;
                        Variant tmpProxyHost;
                        Variant tmpProxyPort;
                        Variant tmpDownloadedFiles;
                        Variant[] tmpRequestCustomHeaderNames;
                        Variant[] tmpRequestCustomHeaderValues;
                        bool[] tmpRequestCustomHeaders;
                        // The fixed zip address differs from Weekly's. The user-agent text and all
                        // other arguments match Weekly's download step.
                        tmpInit = new TextVariant("http://mba.tuck.dartmouth.edu/pages/faculty/ken.french/ftp/F-F_Research_Data_Factors_TXT.zip");
                        tmpSpecifyUserAgent = new TextVariant("Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.1.21) Gecko/20100312 Firefox/3.6");
                        tmpAuthentication = null;
                        tmpDownloadLocation = This._Variables["downloadsfolder"];
                        tmpSavedToProperty = null;
                        tmpProxyHost = null;
                        tmpProxyPort = null;
                        tmpDownloadedFiles = Variant.CreateVariant(This._Variables["downloadedfile"]);
                        tmpRequestCustomHeaderNames = new Variant[0];
                        tmpRequestCustomHeaderValues = new Variant[0];
                        tmpRequestCustomHeaders = new bool[0];
                        // The downloaded file comes back through the ref argument. The rethrown
                        // ids, 1200101 and 1200102, are the same as in Weekly.
                        WebActions.DownloadFromWeb(tmpInit, tmpSpecifyUserAgent, tmpAuthentication, tmpDownloadLocation, tmpSavedToProperty, tmpProxyHost, ref tmpProxyPort, ref tmpDownloadedFiles, false, true, false, 30, "GET", true, true, false, true, "", "", tmpRequestCustomHeaderNames, tmpRequestCustomHeaderValues, tmpRequestCustomHeaders);
                        This._Variables["downloadedfile"] = tmpDownloadedFiles;
                    }
                    catch (ActionException ActionException_20) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200101")
                        if ((ActionException_20.ID == 1200101)) {
                            throw;
                        }
                        // errorNumberEquals("1200102")
                        if ((ActionException_20.ID == 1200102)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Unpacks the archive next to itself in the working folder.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 5, "Unzip Files", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "UnzipFiles_2"
                    try {
                        Variant tmpZipFilepath;
                        Variant tmpExtractLocation;
                        Variant tmpZipPassword;
                        Variant tmpExtractedFiles;
                        tmpZipFilepath = This._Variables["downloadedfile"];
                        tmpExtractLocation = This._Variables["downloadsfolder"];
                        tmpZipPassword = new TextVariant("");
                        tmpExtractedFiles = new TextVariant("");
                        // The extracted names are not stored, since tmpExtractedFiles is passed by
                        // value. The last string argument is passed as given.
                        ZipActions.UnzipFiles(tmpZipFilepath, tmpExtractLocation, tmpZipPassword, tmpExtractedFiles, "173f781f2ca7c74c");
                    }
                    catch (ActionException ActionException_21) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1070201")
                        if ((ActionException_21.ID == 1070201)) {
                            throw;
                        }
                        // errorNumberEquals("1070202")
                        if ((ActionException_21.ID == 1070202)) {
                            throw;
                        }
                        // errorNumberEquals("1070203")
                        if ((ActionException_21.ID == 1070203)) {
                            throw;
                        }
                        // errorNumberEquals("1070204")
                        if ((ActionException_21.ID == 1070204)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Lists the extracted text files, with the same pattern and "No Sort" options
                    // as Weekly.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 6, "Get Files in Folder", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "GetFilesInFolder2_2"
                    try {
                        Variant tmpFolder;
                        Variant tmpSearchPattern;
                        Variant tmpRetrievedFiles;
                        tmpFolder = This._Variables["downloadsfolder"];
                        tmpSearchPattern = new TextVariant("*.txt");
                        tmpRetrievedFiles = Variant.CreateVariant(This._Variables["files"]);
                        // The result replaces files, so Weekly's listing later replaces this one
                        // in turn.
                        FileFolderActions.GetFilesInFolder2(tmpFolder, tmpSearchPattern, ref tmpRetrievedFiles, false, "No Sort", false, "No Sort", false, "No Sort", false);
                        This._Variables["files"] = tmpRetrievedFiles;
                    }
                    catch (ActionException ActionException_22) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1040501")
                        if ((ActionException_22.ID == 1040501)) {
                            throw;
                        }
                        // errorNumberEquals("1040502")
                        if ((ActionException_22.ID == 1040502)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Takes element 0 of files as the file to read, the same as Weekly's step 9.
                    // There is no try block.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 7, "Set Variable", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SetVariable_4"
                    Variant tmpValue = This._Variables["files"][new NumericVariant(0)];
                    // The value above is files at index 0, and it is stored as textfile on the
                    // line below.
                    Variant tmpTextFile = Variant.CreateVariant(This._Variables["textfile"]);
                    Variables.SetVariable(tmpValue, ref tmpTextFile);
                    This._Variables["textfile"] = tmpTextFile;
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Reads the chosen monthly text file.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 8, "Read Text from File", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ReadTextFromFile_2"
                    try {
                        Variant tmpFilepath;
                        Variant tmpFileContents;
                        tmpFilepath = This._Variables["textfile"];
                        tmpFileContents = Variant.CreateVariant(This._Variables["filecontents_l"]);
                        // Same arguments as Weekly's read: true and 0, with the result going into
                        // filecontents_l.
                        FileFolderActions.ReadTextFromFile(tmpFilepath, ref tmpFileContents, true, 0);
                        This._Variables["filecontents_l"] = tmpFileContents;
                    }
                    catch (ActionException ActionException_23) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1040701")
                        if ((ActionException_23.ID == 1040701)) {
                            throw;
                        }
                        // errorNumberEquals("1040702")
                        if ((ActionException_23.ID == 1040702)) {
                            throw;
                        }
                        // errorNumberEquals("1040703")
                        if ((ActionException_23.ID == 1040703)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Joins the file lines into one text for the regex.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 9, "Join Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "JoinText_3"
                    {
                        Variant tmpListOfTexts;
                        Variant tmpSpecifySeparator;
                        Variant tmpJoinedText;
                        tmpListOfTexts = This._Variables["filecontents_l"];
                        tmpSpecifySeparator = null;
                        tmpJoinedText = Variant.CreateVariant(This._Variables["filecontents"]);
                        // Same null separator and mode arguments as Weekly's step 11.
                        TextActions.JoinText(tmpListOfTexts, tmpSpecifySeparator, ref tmpJoinedText, 1, 2, 1);
                        This._Variables["filecontents"] = tmpJoinedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Extracts the monthly table body into firstblock.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 10, "Parse Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ParseText_2"
                    try {
                        Variant tmpText;
                        Variant tmpRegularExpression;
                        Variant tmpGroupNumber;
                        Variant tmpXMLresults;
                        Variant tmpFirstmatch;
                        tmpText = This._Variables["filecontents"];
                        // Same start as the weekly pattern, but the lazy span stops before a CRLF
                        // that is followed by one whitespace character and Annual Factors. Only
                        // the text before that heading line is taken. The lookahead is zero-width,
                        // so the heading line itself stays out of the match.
                        tmpRegularExpression = new TextVariant("(?<=from\\sIbbotson\\sand\\sAssociates\\,?\\sInc\\.\\r\\n)(.|\\n)*?(?=\\r\\n\\sAnnual\\sFactors)");
                        tmpGroupNumber = new NumericVariant(0);
                        tmpXMLresults = null;
                        tmpFirstmatch = Variant.CreateVariant(This._Variables["firstblock"]);
                        // Group 0 is the whole match. Only the first match, through tmpFirstmatch,
                        // is stored.
                        TextActions.ParseText(tmpText, tmpRegularExpression, tmpGroupNumber, ref tmpXMLresults, ref tmpFirstmatch, true, true, true);
                        This._Variables["firstblock"] = tmpFirstmatch;
                    }
                    catch (ActionException ActionException_24) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1")
                        if ((ActionException_24.ID == 1)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // First trim of the extracted monthly block.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 11, "Trim Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "TrimText_3"
                    {
                        Variant tmpText;
                        Variant tmpTrimmedText;
                        tmpText = This._Variables["firstblock"];
                        tmpTrimmedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // In-place trim with mode 2, the same as Weekly's steps 13 and 17.
                        TextActions.TrimText(tmpText, ref tmpTrimmedText, 2);
                        This._Variables["firstblock"] = tmpTrimmedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Split, join, replace, trim and split follow, in the same order and with the
                    // same arguments as Weekly's steps 14 to 18.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 12, "Split Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SplitText_4"
                    {
                        Variant tmpText;
                        Variant tmpSeparator;
                        Variant tmpResults;
                        tmpText = This._Variables["firstblock"];
                        tmpSeparator = null;
                        tmpResults = Variant.CreateVariant(This._Variables["firstblock_l"]);
                        // Splits firstblock into firstblock_l using no separator variant.
                        TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 1, 2, 1, false);
                        This._Variables["firstblock_l"] = tmpResults;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Rejoins the pieces so the replace regex sees one text.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 13, "Join Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "JoinText_4"
                    {
                        Variant tmpListOfTexts;
                        Variant tmpSpecifySeparator;
                        Variant tmpJoinedText;
                        tmpListOfTexts = This._Variables["firstblock_l"];
                        tmpSpecifySeparator = null;
                        tmpJoinedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // Same null separator and arguments as the whole-file join.
                        TextActions.JoinText(tmpListOfTexts, tmpSpecifySeparator, ref tmpJoinedText, 1, 2, 1);
                        This._Variables["firstblock"] = tmpJoinedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Removes the explanatory paragraph at the top of the block.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 14, "Replace Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "ReplaceText_2"
                    {
                        Variant tmpText;
                        Variant tmpRegularExpression;
                        Variant tmpReplacementText;
                        Variant tmpReplacedText;
                        tmpText = This._Variables["firstblock"];
                        tmpRegularExpression = new TextVariant("This\\sfile.*?\\r\\nThe.*?\\r\\n\\r\\n\\s*.*\\r\\n");
                        tmpReplacementText = new TextVariant("");
                        tmpReplacedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // The pattern is the same as Weekly's step 16. It deletes the This file
                        // line, the The line, the empty line and the line after it.
                        TextActions.ReplaceText(tmpText, tmpRegularExpression, tmpReplacementText, ref tmpReplacedText, true, false, true);
                        This._Variables["firstblock"] = tmpReplacedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Trims again after the removal.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 15, "Trim Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "TrimText_4"
                    {
                        Variant tmpText;
                        Variant tmpTrimmedText;
                        tmpText = This._Variables["firstblock"];
                        tmpTrimmedText = Variant.CreateVariant(This._Variables["firstblock"]);
                        // In-place trim with mode 2.
                        TextActions.TrimText(tmpText, ref tmpTrimmedText, 2);
                        This._Variables["firstblock"] = tmpTrimmedText;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Final split. The result is the line list the loop walks.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 16, "Split Text", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SplitText_5"
                    {
                        Variant tmpText;
                        Variant tmpSeparator;
                        Variant tmpResults;
                        tmpText = This._Variables["firstblock"];
                        tmpSeparator = null;
                        tmpResults = Variant.CreateVariant(This._Variables["firstblock_l"]);
                        // firstblock_l now holds the cleaned monthly lines.
                        TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 1, 2, 1, false);
                        This._Variables["firstblock_l"] = tmpResults;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Prefixes the first line. There is no try block.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 17, "Set Variable", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "SetVariable_5"
                    Variant tmpValue_2 = (new TextVariant("") + new TextVariant("_    ")) + This._Variables["firstblock_l"][new NumericVariant(0)];
                    // tmpValue_2 above is "_    " in front of element 0. Splitting it on \s+ then
                    // gives "_" as its first token, and its other tokens move one index along.
                    Variant tmpIn_2 = Variant.CreateVariant(This._Variables["firstblock_l"][new NumericVariant(0)]);
                    Variables.SetVariable(tmpValue_2, ref tmpIn_2);
                    This._Variables["firstblock_l"][new NumericVariant(0)] = tmpIn_2;
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Steps 18 to 22 recreate a to e. On Main's path these still hold their
                    // initial values here, because Monthlty is the first function to fill them.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 18, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_6"
                    {
                        Variant tmpListVariable;
                        // a takes the list returned through the ref argument; b to e follow in the
                        // next steps.
                        tmpListVariable = Variant.CreateVariant(This._Variables["a"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["a"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 19, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_7"
                    {
                        Variant tmpListVariable;
                        tmpListVariable = Variant.CreateVariant(This._Variables["b"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["b"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 20, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_8"
                    {
                        Variant tmpListVariable;
                        tmpListVariable = Variant.CreateVariant(This._Variables["c"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["c"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 21, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_9"
                    {
                        Variant tmpListVariable;
                        tmpListVariable = Variant.CreateVariant(This._Variables["d"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["d"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 22, "Create New List", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "CreateNewList_10"
                    {
                        Variant tmpListVariable;
                        tmpListVariable = Variant.CreateVariant(This._Variables["e"]);
                        Variables.CreateNewList(ref tmpListVariable);
                        This._Variables["e"] = tmpListVariable;
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Loop over the monthly table lines.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 23, "For Each", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // The body never writes firstblock_l, so the loop walks the list left by step
                    // 17.
                    foreach (object tmpVal in This._Variables["firstblock_l"]) {
                        This._Variables["currentline"] = Variant.CreateVariant(tmpVal);
                        
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 24, "Split Text", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "SplitText_6"
                        {
                            Variant tmpText;
                            Variant tmpSeparator;
                            Variant tmpResults;
                            // Same separator \s+ and arguments 2, 0, 1 and true as Weekly's step
                            // 26. Each line's tokens replace items.
                            tmpText = This._Variables["currentline"];
                            tmpSeparator = new TextVariant("\\s+");
                            tmpResults = Variant.CreateVariant(This._Variables["items"]);
                            TextActions.SplitText(tmpText, tmpSeparator, ref tmpResults, 2, 0, 1, true);
                            This._Variables["items"] = tmpResults;
                        }
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Steps 25 to 29 append items 0 to 4 to a to e. Every line must therefore
                        // split into at least five tokens, and none of these steps has a try
                        // block.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 25, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_6"
                        Variables.AddItemToList(This._Variables["a"], This._Variables["items"][new NumericVariant(0)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 1 goes to b.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 26, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_7"
                        Variables.AddItemToList(This._Variables["b"], This._Variables["items"][new NumericVariant(1)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 2 goes to c.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 27, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_8"
                        Variables.AddItemToList(This._Variables["c"], This._Variables["items"][new NumericVariant(2)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 3 goes to d.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 28, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_9"
                        Variables.AddItemToList(This._Variables["d"], This._Variables["items"][new NumericVariant(3)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        // Token 4 goes to e.
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 29, "Add Item to List", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // Action "AddItemToList_10"
                        Variables.AddItemToList(This._Variables["e"], This._Variables["items"][new NumericVariant(4)]);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        
                        This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 30, "End Loop", false);
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Adds the monthly sheet through the instance opened by Main.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 31, "Add New Worksheet", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "AddNewWorksheet_2"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpWorksheetname;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        // The sheet name is the literal text shown. The writes below pass no sheet
                        // name.
                        tmpWorksheetname = new TextVariant("Montlhly");
                        // The true flag is passed as given. The rethrown ids are 1200401 and
                        // 1200402.
                        ExcelActions.AddNewWorksheet(tmpExcelInstance, tmpWorksheetname, true);
                    }
                    catch (ActionException ActionException_25) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200401")
                        if ((ActionException_25.ID == 1200401)) {
                            throw;
                        }
                        // errorNumberEquals("1200402")
                        if ((ActionException_25.ID == 1200402)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Steps 32 to 36 write a to e to rows 1 to 5 from column 1, the same layout as
                    // the Weekly sheet.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 32, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_7"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(1);
                        tmpColumnNumber = new NumericVariant(1);
                        tmpValuesCollection = This._Variables["a"];
                        // Only error 1200701 stops the run. An unlisted error leaves that row
                        // unwritten.
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_26) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_26.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 33, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_8"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(2);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 2 gets list b.
                        tmpValuesCollection = This._Variables["b"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_27) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_27.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 34, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_9"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(3);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 3 gets list c.
                        tmpValuesCollection = This._Variables["c"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_28) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_28.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 35, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_10"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(4);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 4 gets list d.
                        tmpValuesCollection = This._Variables["d"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_29) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_29.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 36, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_11"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(5);
                        tmpColumnNumber = new NumericVariant(1);
                        // Row 5 gets list e.
                        tmpValuesCollection = This._Variables["e"];
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_30) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_30.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    
                    // Runs after the five rows are written.
                    This.OnEnteringStep(nameOfFunctionUnderExecution = "Monthlty", currentActionOfJobFunction = 37, "Write to Excel", false);
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                    // Action "WriteToExcel_12"
                    try {
                        Variant tmpExcelInstance;
                        Variant tmpRowNumber;
                        Variant tmpColumnNumber;
                        Variant tmpValuesCollection;
                        tmpExcelInstance = This._Variables["excelinstance"];
                        tmpRowNumber = new NumericVariant(1);
                        tmpColumnNumber = new NumericVariant(1);
                        // Empty text at row 1, column 1 blanks the "_" placeholder that list a
                        // placed there from the prefixed first line.
                        tmpValuesCollection = new TextVariant("");
                        ExcelActions.WriteToExcel(tmpExcelInstance, tmpRowNumber, tmpColumnNumber, tmpValuesCollection);
                    }
                    catch (ActionException ActionException_31) {
                        if (CompiledJob.JobStopRequestReceived) {
                            throw new JobStoppedAbruptlyException();
                        }
                        // errorNumberEquals("1200701")
                        if ((ActionException_31.ID == 1200701)) {
                            throw;
                        }
                    }
                    if (CompiledJob.JobStopRequestReceived) {
                        throw new JobStoppedAbruptlyException();
                    }
                };

            // Run the job
            try {
                // Runs the whole job through the table entry registered above. All four entries
                // must be in the table before this call, because Main looks up Variables, Monthlty
                // and Weekly by name while it runs.
                CompiledJob.JobFunctionsTable["Main"](false);
            }
            catch (JobStoppedAbruptlyException) {
                // A stop request ends Execute here, without OnJobStopping or OnJobCompleted being
                // called.
                return;
            }
            catch (ActionException ActionException_0) {
                // A stop that arrives while an action is failing is also treated as a stop and is
                // not reported as a failure.
                if (CompiledJob.JobStopRequestReceived) {
                    return;
                }
                // Records the action's error id together with the function and step that the
                // captured locals held when it was thrown. lastException gets the inner exception,
                // not the ActionException itself.
                failedActionerrid = ActionException_0.ID;
                failedActionFunctionName = nameOfFunctionUnderExecution;
                failedActionid = currentActionOfJobFunction;
                exceptionMessage = ActionException_0.Message;
                lastException = ActionException_0.InnerException;
            }
            catch (Exception exception) {
                // The value -1 marks a failure that was not an ActionException. Here the exception
                // itself is kept as lastException, together with its message and the step that was
                // running.
                failedActionerrid = -1;
                failedActionFunctionName = nameOfFunctionUnderExecution;
                failedActionid = currentActionOfJobFunction;
                exceptionMessage = exception.Message;
                lastException = exception;
            }
            // Reached on success and on a recorded failure. OnJobStopping is called first.
            OnJobStopping(new CompiledJob.JobStoppingEventArgs());
            // On success this passes 0, an empty message, a null function, step 0 and a null
            // exception. On failure it passes the values recorded above.
            OnJobCompleted(failedActionerrid, exceptionMessage, failedActionFunctionName, failedActionid, lastException);
        }
        
        /// <summary>
        /// Registers every variable name the job functions use, each with the Variant subtype its
        /// steps start from, and then applies persisted values. Execute calls it once, before any
        /// function delegate is defined.
        /// </summary>
        public void InitializeVariables()
        {
            // An empty name list means no variable here is marked persistent. _EncryptPersistent
            // is set alongside it.
            this._PersistentVariableNames = new string[0];
            this._EncryptPersistent = true;
            
            // Variable variables
            _Variables.Add("excelinstance", new ExcelInstanceVariant());
            // desktop and downloadsfolder are folders filled by the Variables function.
            // downloadsfolder is the working folder for downloads, extraction and the workbook
            // path.
            _Variables.Add("desktop", new FolderVariant());
            _Variables.Add("downloadsfolder", new FolderVariant());
            // excelfile is plain text, because Variables builds it by concatenating the folder and
            // a file name.
            _Variables.Add("excelfile", new TextVariant());
            // downloadedfile holds the single archive that DownloadFromWeb returns. The unzip step
            // reads it.
            _Variables.Add("downloadedfile", new FileVariant());
            // files holds the *.txt listing, and textfile takes element 0 of it.
            _Variables.Add("files", new ListVariant<FileVariant>());
            _Variables.Add("textfile", new FileVariant());
            // filecontents_l holds the file as read. filecontents and firstblock hold joined text,
            // and firstblock_l holds the split table lines.
            _Variables.Add("filecontents_l", new ListVariant<TextVariant>());
            _Variables.Add("filecontents", new TextVariant());
            _Variables.Add("firstblock", new TextVariant());
            _Variables.Add("firstblock_l", new ListVariant<TextVariant>());
            // a to e hold token positions 0 to 4 of each table line. Each extraction function
            // recreates them before use.
            _Variables.Add("a", new ListVariant<Variant>());
            _Variables.Add("b", new ListVariant<Variant>());
            _Variables.Add("c", new ListVariant<Variant>());
            _Variables.Add("d", new ListVariant<Variant>());
            _Variables.Add("e", new ListVariant<Variant>());
            // currentline and items are scratch values that each loop pass overwrites.
            _Variables.Add("currentline", new TextVariant());
            // items is read at indices 0 to 4 in both loops.
            _Variables.Add("items", new ListVariant<TextVariant>());
            
            // Runs after all the Add calls, so every name already exists when persisted values are
            // applied.
            UpdateVariablesWithPersistentValues();
        }
    }
}

/*
 * Builds each test's surroundings in a new temp folder: fixed-layout factor tables under data,
 * served by a DataServer on a background thread, and an empty Desktop folder. It also sets the
 * default web proxy, XDG_DESKTOP_DIR and CompiledJob's statics. These settings belong to the whole
 * process, so each new TestData overwrites the previous one's. Dispose stops the server and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using WinAutomation.Actions.Runtime;

namespace Reports.Tests
{
    /// <summary>
    /// A run's surroundings: the data server with this test's own tables, the proxy pointed at
    /// it, a desktop of its own and the job's static state as at the program's start.
    /// </summary>
    internal sealed class TestData : IDisposable
    {
        public const string MonthlyArchive = "F-F_Research_Data_Factors_TXT";
        public const string WeeklyArchive = "F-F_Research_Data_Factors_weekly_TXT";

        private readonly DataServer.DataServer _Server;

        public TestData(int weeklyRows = 3, bool withWeeklyArchive = true)
        {
            // The GUID in "N" form gives each instance a folder of its own.
            Root = Path.Combine(Path.GetTempPath(), "reports-test-" + Guid.NewGuid().ToString("N"));
            Desktop = Path.Combine(Root, "Desktop");
            Directory.CreateDirectory(Desktop);
            // The monthly table has two rows, dated 201001 and 201002, followed by an annual
            // table.
            WriteTable(MonthlyArchive, "F-F_Research_Data_Factors.txt", "Associates, Inc.", new[] { "201001", "201002" },
                "\n Annual Factors: January-December \n          Mkt-RF       SMB       HML        RF\n2009       28.26      8.96      -4.40      0.10\n");
            if (withWeeklyArchive)
            {
                List<string> weeks = new List<string>();
                // Weekly dates are consecutive numbers from 20100101, so three rows give 20100101
                // through 20100103.
                for (int week = 0; week < weeklyRows; week++) { weeks.Add((20100101 + week).ToString()); }
                WriteTable(WeeklyArchive, "F-F_Research_Data_Factors_weekly.txt", "Associates Inc.", weeks, string.Empty);
            }
            // The proxy URL uses the Port that the server reports rather than the 0 passed in.
            _Server = new DataServer.DataServer(Path.Combine(Root, "data"), 0);
            // Running it in the background lets the test process exit even if the server is never
            // stopped.
            new Thread(_Server.Run) { IsBackground = true }.Start();
            ProxyUrl = "http://127.0.0.1:" + _Server.Port;
            WebRequest.DefaultWebProxy = new WebProxy(ProxyUrl);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            // CompiledJob's statics outlive each test; a Stop pressed in an earlier test would
            // otherwise leave the stop flag set for the next job.
            CompiledJob.JobStopRequestReceived = false;
            CompiledJob.JobFunctionsTable.Clear();
        }

        public string Root { get; private set; }
        public string Desktop { get; private set; }
        public string ProxyUrl { get; private set; }
        public string Workbook { get { return Path.Combine(Desktop, "Temp", "Reports.xlsx"); } }

        /// <summary>
        /// A table in the layout the job cuts out: rows of a date and Mkt-RF, SMB, HML, RF, made
        /// from the row's number.
        /// </summary>
        private void WriteTable(string archive, string file, string source, IList<string> dates, string annualTable)
        {
            string text = "This file holds figures made up for a test.\nThe rates come from Ibbotson and " + source + "\n\n          Mkt-RF       SMB       HML        RF\n";
            for (int row = 0; row < dates.Count; row++)
            {
                // Row r gets Mkt-RF "(r+1).25" and SMB "-0.5r"; for example, row 1 gives "2.25"
                // and "-0.51", with HML and RF fixed at 2.00 and 0.01.
                text += dates[row] + "     " + (row + 1) + ".25     -0.5" + row + "      2.00      0.01\n";
            }
            Directory.CreateDirectory(Path.Combine(Root, "data", archive));
            // The annual table, which may be empty, and a closing footer line follow the rows.
            File.WriteAllText(Path.Combine(Root, "data", archive, file), text + annualTable + "\nCopyright 2026 test data\n");
        }

        public void Dispose()
        {
            // The server is stopped before the folder it serves from is deleted.
            _Server.Stop();
            Directory.Delete(Root, true);
        }
    }
}

/*
 * Runs MyJob directly on the test thread, without any form, against a TestData server, and checks
 * the workbook it writes or the way it fails. RunJob subscribes to JobCompleted before calling
 * Execute and returns whatever result the event last delivered; it returns null if the event is
 * not raised before Execute returns.
 */
using System.IO;
using ClosedXML.Excel;
using WinAutomation.Actions.Runtime;
using WinAutomation.Shared.Runtime;
using Xunit;

namespace Reports.Tests
{
    public class ReportJobTests
    {
        private static RunResult RunJob()
        {
            RunResult result = null;
            MyJob job = new MyJob();
            job.JobCompleted += runResult => result = runResult;
            job.Execute();
            return result;
        }

        [Fact]
        public void WritesEachTableToItsOwnWorksheet()
        {
            using (TestData data = new TestData())
            {
                Assert.Equal(RunStatus.Completed, RunJob().RunStatus);

                using (XLWorkbook workbook = new XLWorkbook(data.Workbook))
                {
                    IXLWorksheet monthly = workbook.Worksheet("Montlhly");
                    // The monthly table is transposed: row 1 holds the dates from column 2 on, and
                    // column 1 holds the factor names, so cell (1,1) is empty.
                    Assert.True(monthly.Cell(1, 1).IsEmpty());
                    Assert.Equal(201001.0, monthly.Cell(1, 2).Value);
                    Assert.Equal(201002.0, monthly.Cell(1, 3).Value);
                    // Only the two monthly rows become columns; the annual table that TestData
                    // writes below them does not add a third.
                    Assert.True(monthly.Cell(1, 4).IsEmpty());
                    Assert.Equal(new object[] { "Mkt-RF", "SMB", "HML", "RF" }, new[] { monthly.Cell(2, 1).Value, monthly.Cell(3, 1).Value, monthly.Cell(4, 1).Value, monthly.Cell(5, 1).Value });
                    // Column 3 is the second date, TestData's row 1: "2.25", "-0.51", "2.00" and
                    // "0.01".
                    Assert.Equal(new object[] { 2.25, -0.51, 2.0, 0.01 }, new[] { monthly.Cell(2, 3).Value, monthly.Cell(3, 3).Value, monthly.Cell(4, 3).Value, monthly.Cell(5, 3).Value });

                    IXLWorksheet weekly = workbook.Worksheet("Weekly");
                    Assert.True(weekly.Cell(1, 1).IsEmpty());
                    // Column 4 is TestData's weekly row 2: date 20100101 + 2 = 20100103, and
                    // Mkt-RF (2 + 1).25 = 3.25.
                    Assert.Equal(20100103.0, weekly.Cell(1, 4).Value);
                    Assert.Equal("Mkt-RF", weekly.Cell(2, 1).Value);
                    Assert.Equal(3.25, weekly.Cell(2, 4).Value);
                }
                // The earlier run's files are cleared: only the last pass's download and text remain.
                Assert.Equal(3, Directory.GetFiles(Path.GetDirectoryName(data.Workbook)).Length);
            }
        }

        /// <summary>
        /// The first case deletes the whole weekly archive directory, so the download fails; the
        /// second renames only the text file inside it, so the job fails later, at step 9.
        /// </summary>
        [Theory]
        [InlineData("F-F_Research_Data_Factors_weekly_TXT", "Weekly, step 6", "(404) Not Found")]
        [InlineData("F-F_Research_Data_Factors_weekly_TXT/F-F_Research_Data_Factors_weekly.txt", "Weekly, step 9", "out of range")]
        public void AFailingStepEndsTheJobAndIsNamed(string removedFromData, string failedAction, string message)
        {
            using (TestData data = new TestData())
            {
                string removed = Path.Combine(data.Root, "data", removedFromData);
                // A directory path is deleted; a file path is renamed by adding ".csv", so it no
                // longer has the name the job looks for.
                if (Directory.Exists(removed)) { Directory.Delete(removed, true); } else { File.Move(removed, removed + ".csv"); }

                RunResult result = RunJob();

                Assert.Equal(RunStatus.Failed, result.RunStatus);
                Assert.Equal(failedAction, result.FailedAction);
                Assert.Contains(message, result.ErrorMessage);
                // A failed job writes no workbook.
                Assert.False(File.Exists(data.Workbook));
            }
        }
    }
}

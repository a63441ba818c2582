// Stand-in for Excel, a host program that is not rebuilt here: the workbook that the Excel
// actions launch, fill, save and open is kept with ClosedXML.
using System.Collections.Generic;
using System.Globalization;
using ClosedXML.Excel;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Actions.Runtime.ExcelActions
{
    public class ExcelActions
    {
        private class ExcelInstance : ExcelInstanceVariant.IExcelInstanceFacadeToVariant
        {
            internal XLWorkbook Workbook;
            /// <summary>
            /// The sheet that writes go to.
            /// </summary>
            internal IXLWorksheet Worksheet;
        }

        /// <summary>
        /// A blank workbook with one sheet, or the workbook at the document's path when opening.
        /// </summary>
        public static void LaunchExcel(Variant document, ref Variant instance, bool openDocument, bool visible)
        {
            instance = ActionFailure.Run(1200101, () =>
            {
                ExcelInstance excel = new ExcelInstance();
                excel.Workbook = openDocument ? new XLWorkbook(document.ToString()) : new XLWorkbook();
                excel.Worksheet = openDocument ? excel.Workbook.Worksheet(1) : excel.Workbook.AddWorksheet("Sheet1");
                return new ExcelInstanceVariant(excel);
            });
        }

        public static void AddNewWorksheet(Variant instance, Variant name, bool option)
        {
            ActionFailure.Run(1200401, () =>
            {
                ExcelInstance excel = ExcelOf(instance);
                excel.Worksheet = excel.Workbook.AddWorksheet(name.ToString());
            });
        }

        /// <summary>
        /// Writes at the 1-based row and column; a list goes across the row, one item a column.
        /// </summary>
        public static void WriteToExcel(Variant instance, Variant row, Variant column, Variant value)
        {
            ActionFailure.Run(1200701, () =>
            {
                IXLWorksheet worksheet = ExcelOf(instance).Worksheet;
                int rowNumber = (int)((NumericVariant)row).Value;
                int columnNumber = (int)((NumericVariant)column).Value;
                foreach (Variant item in value as IEnumerable<Variant> ?? new[] { value })
                {
                    IXLCell cell = worksheet.Cell(rowNumber, columnNumber++);
                    string text = item.ToString();
                    double number;
                    // Stored as Excel stores a typed entry: a number as a number, empty text clears.
                    if (text.Length == 0) { cell.Clear(XLClearOptions.Contents); }
                    else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) { cell.SetValue(number); }
                    else { cell.SetValue(text); }
                }
            });
        }

        /// <summary>
        /// Saves the workbook as the path given, then closes it.
        /// </summary>
        public static void CloseExcel(Variant instance, Variant path, int closeMode)
        {
            ActionFailure.Run(1200201, () =>
            {
                XLWorkbook workbook = ExcelOf(instance).Workbook;
                workbook.SaveAs(path.ToString());
                workbook.Dispose();
            });
        }

        private static ExcelInstance ExcelOf(Variant instance)
        {
            return (ExcelInstance)((ExcelInstanceVariant)instance).Instance;
        }
    }
}

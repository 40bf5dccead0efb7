// Stand-in for the in-house ExportLibrary, which no registry serves. It writes a DataTable as an
// Excel 2003 XML spreadsheet (one sheet, headed by the company and the report name) under the
// properties' folder, and ExportRecord zips that file.
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;

namespace ExportLibrary
{
    public class ExportProperties
    {
        public string CompanyName { get; set; }
        public string SubHeading { get; set; }
        public string FileName { get; set; }
        public string FileDirectoryPath { get; set; }
        public bool IsSummaryInSeparteSheet { get; set; }
        public string ReportName { get; set; }
        public string ReportSheetName { get; set; }
    }

    public static class Export
    {
        /// <summary>
        /// Writes the spreadsheet, then puts it into a zip beside it; path is the zip. The last
        /// argument is not read here: the callers always pass false.
        /// </summary>
        public static void ExportRecord(DataTable dt, ExportProperties properties, out string path, bool isSummary)
        {
            string sheetPath;
            ExportRecordWithoutZip(dt, properties, out sheetPath, isSummary);
            path = Path.ChangeExtension(sheetPath, ".zip");
            using (ZipArchive zip = new ZipArchive(new FileStream(path, FileMode.Create), ZipArchiveMode.Create))
            using (Stream entry = zip.CreateEntry(Path.GetFileName(sheetPath)).Open())
            using (FileStream sheet = File.OpenRead(sheetPath))
            {
                sheet.CopyTo(entry);
            }
            File.Delete(sheetPath);
        }

        public static void ExportRecordWithoutZip(DataTable dt, ExportProperties properties, out string path, bool isSummary)
        {
            path = Path.Combine(properties.FileDirectoryPath, properties.FileName + ".xls");
            StringBuilder xml = new StringBuilder();
            xml.AppendLine("<?xml version=\"1.0\"?>");
            xml.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            xml.AppendLine("<Worksheet ss:Name=\"" + Escape(properties.ReportSheetName) + "\"><Table>");
            AppendRow(xml, new object[] { properties.CompanyName });
            AppendRow(xml, new object[] { properties.ReportName });
            object[] header = new object[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                header[i] = dt.Columns[i].ColumnName;
            }
            AppendRow(xml, header);
            foreach (DataRow row in dt.Rows)
            {
                AppendRow(xml, row.ItemArray);
            }
            xml.AppendLine("</Table></Worksheet></Workbook>");
            File.WriteAllText(path, xml.ToString(), Encoding.UTF8);
        }

        private static void AppendRow(StringBuilder xml, object[] values)
        {
            xml.Append("<Row>");
            foreach (object value in values)
            {
                bool isNumber = value is int || value is long || value is short || value is decimal || value is double || value is float;
                xml.Append("<Cell><Data ss:Type=\"" + (isNumber ? "Number" : "String") + "\">" + Escape(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) + "</Data></Cell>");
            }
            xml.AppendLine("</Row>");
        }

        private static string Escape(string text)
        {
            return SecurityElement.Escape(text ?? string.Empty);
        }
    }
}

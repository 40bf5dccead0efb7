/*
 * Sends tabular data to the browser as downloadable files or hands it to an export library. The
 * DataSet and DataTable paths funnel into ConvertDtToExcel, which strips Guid columns and passes
 * the table to ExportLibrary. Its report settings come from SessionManager and Constants, and it
 * picks an export method by row count. The Doc and PDF methods render a GridView to HTML, either a
 * fresh one bound to the table or the caller's grid. They then write that HTML to the current
 * response under a Word MIME type, or convert it with iTextSharp's HtmlWorker. Every method that
 * writes to the response relies on HttpContext.Current, ends with Response.End, and swallows all
 * exceptions in an empty catch.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.IO;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MiviVik
{
    /// <summary>
    /// Summary description for ExportToExcel
    /// </summary>
    public class ExportToExcel
    {
        /// <summary>
        /// Response.End finishes the request by aborting the thread, so no code after a call to
        /// this method runs in that request; the runtime rethrows that ThreadAbortException at the
        /// end of the empty catch.
        /// </summary>
        public static void DownloadFile(string filepath, string fname)
        {
            try
            {
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.ContentType = "application/txt";
                HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename=" + fname);
                // ReadAllText decodes the file to a string that is re-encoded with the response's
                // ContentEncoding; the blank Charset only keeps a charset out of the Content-Type
                // header.
                HttpContext.Current.Response.Write(File.ReadAllText(filepath));
                HttpContext.Current.Response.End();
            }
            catch (Exception)
            {
            }
        }

        public static void DownloadSampleFile(string filepath, string fname)
        {
            try
            {
                HttpContext.Current.Response.Clear();

                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
                HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename=" + fname);
                // WriteFile sends the file's bytes unchanged, unlike DownloadFile, which reads and
                // re-encodes text, so a binary workbook arrives as stored.
                HttpContext.Current.Response.WriteFile(filepath);
                HttpContext.Current.Response.End();
            }
            catch (Exception)
            {
            }

        }


        public static void ConvertDsToExcel(DataSet ds, string fname, string caption)
        {
            try
            {
                // Only the first table is exported. Copy gives ConvertDtToExcel a separate table,
                // so removing its Guid columns leaves the DataSet untouched. A DataSet with no
                // tables throws here.
                ConvertDtToExcel(ds.Tables[0].Copy(), fname, caption);
            }
            catch (Exception ex)
            {
                // Only the message carries over; the new exception has no inner exception, so the
                // original type and stack trace do not reach the caller.
                throw new Exception(ex.Message);
            }
        }



        public static void ConvertDtToExcel(DataTable dt, string fname, string caption)
        {
            try
            {

                // A null table is a silent no-op. Otherwise the table is changed in place, so a
                // caller passing its own DataTable loses that table's Guid columns.
                if (dt == null)
                {
                    return;
                }

                // Names are gathered first and removed in a second loop because removing from
                // dt.Columns inside the foreach would modify the collection being enumerated and
                // throw.
                string ColumnsToBeRemoved = string.Empty;
                //removing the columns of type GUID
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.DataType == Type.GetType("System.Guid"))
                    {
                        if (string.IsNullOrEmpty(ColumnsToBeRemoved))
                        {
                            ColumnsToBeRemoved = dc.ColumnName;
                        }
                        else
                        {
                            ColumnsToBeRemoved += "~" + dc.ColumnName;
                        }
                    }
                }

                // Example: columns Id (Guid), Name and RefId (Guid) give "Id~RefId", and both are
                // removed. With no Guid columns the string stays empty, Split yields one empty
                // entry, and the IsNullOrEmpty check skips it.
                foreach (string temp in ColumnsToBeRemoved.Split('~'))
                {
                    if (!string.IsNullOrEmpty(temp))
                    {
                        dt.Columns.Remove(temp);
                    }
                }

                // AcceptChanges commits each row's pending state: Added and Modified rows become
                // Unchanged, and Deleted rows leave the table before export.
                dt.AcceptChanges();

                ExportLibrary.ExportProperties pro = new ExportLibrary.ExportProperties();
                pro.CompanyName = SessionManager.CompanyName;
                pro.SubHeading = "";
                // Appends a 14-digit day, month, year, hour, minute and second stamp. Two exports
                // with the same fname within one second therefore get the same FileName.
                pro.FileName = fname + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss");
                pro.FileDirectoryPath = Constants.DownloadFldr;
                pro.IsSummaryInSeparteSheet = false;
                // An empty or null caption gives "REPORT"; any other caption is upper-cased with
                // the current culture.
                if (!String.IsNullOrEmpty(caption))
                {
                    pro.ReportName = caption.ToUpper();
                }
                else
                {

                    pro.ReportName = "REPORT";
                }
                pro.SubHeading = "";
                pro.ReportSheetName = "REPORT";
                String path;

                // More than 10000 rows go to ExportRecord, while exactly 10000 or fewer go to
                // ExportRecordWithoutZip; both get the same properties and false as the last
                // argument.
                if (dt.Rows.Count > 10000)
                {
                    ExportLibrary.Export.ExportRecord(dt, pro, out path, false);
                }
                else
                {
                    ExportLibrary.Export.ExportRecordWithoutZip(dt, pro, out path, false);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static void ConvertDtToXLSX(DataTable dt, string fname, string caption)
        {
            try
            {

                // Forwards unchanged, so the output is whatever ConvertDtToExcel produces. An
                // error is wrapped twice, and each wrapper keeps only the message.
                ConvertDtToExcel(dt, fname, caption);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static void ConvertDtToCSV(DataTable dt, string fname, string caption)
        {
            try
            {

                // Also forwards to ConvertDtToExcel, but unlike the XLSX variant it swallows every
                // exception, so the caller cannot tell whether an export happened.
                ConvertDtToExcel(dt, fname, caption);
            }
            catch (Exception)
            {
            }
        }


        public static void ConvertDTToDoc(DataTable dt, string fname, string caption)
        {
            try
            {
                // DateTime.Now.ToString() follows the current culture's format, and only '/' and '
                // ' are replaced, so other separators such as ':' stay in the file name.
                string today = DateTime.Now.ToString().Replace('/', '_').Replace(' ', '_');
                fname = fname + "_" + today + ".doc";
                string attachment = "attachment; filename=" + fname;
                HttpContext.Current.Response.Clear();
                // Buffering holds the output until Flush, so headers and the whole HTML table go
                // out together before End stops the request.
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.AddHeader("content-disposition", attachment);
                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.ContentType = "application/vnd.ms-word ";
                StringWriter sw = new StringWriter();
                HtmlTextWriter htw = new HtmlTextWriter(sw);
                GridView gvw = new GridView();

                gvw.DataSource = dt;
                gvw.DataBind();
                // A new GridView has paging off by default and is bound with every row of dt, so
                // the whole table is rendered.
                gvw.AllowPaging = false;

                // HeaderRow and FooterRow are used without checks; if either is null, the
                // NullReferenceException lands in the empty catch and no document is written.
                gvw.HeaderRow.BackColor = Color.Aqua;
                gvw.FooterRow.BackColor = Color.Aqua;
                gvw.RenderControl(htw);
                // The body is the grid's HTML table markup sent under a .doc name and Word MIME
                // type, not a native Word file.
                HttpContext.Current.Response.Output.Write(sw.ToString());
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();

            }
            catch (Exception)
            {
            }
        }

        public static void ConvertDTToPDF(DataTable dt, string fname, string caption)
        {
            try
            {
                string today = DateTime.Now.ToString().Replace('/', '_').Replace(' ', '_');
                fname = fname + "_" + today + ".pdf";
                string attachment = "attachment; filename=" + fname;
                HttpContext.Current.Response.ContentType = "application/pdf";
                HttpContext.Current.Response.AddHeader("content-disposition", attachment);
                HttpContext.Current.Response.Cache.SetCacheability(
                                                       HttpCacheability.NoCache);

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                GridView gvw = new GridView();

                gvw.DataSource = dt;
                gvw.DataBind();
                gvw.AllowPaging = false;
                gvw.HeaderRow.BackColor = Color.Aqua;
                gvw.FooterRow.BackColor = Color.Aqua;
                gvw.RenderControl(htmlWrite);


                StringReader stringRead = new StringReader(stringWrite.ToString());
                // A4 page with margins given in left, right, top, bottom order: 10 points on three
                // sides and 0 at the bottom.
                iTextSharp.text.Document Doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 10f, 10f, 10f, 0f);
                iTextSharp.text.html.simpleparser.HtmlWorker htmlparser = new iTextSharp.text.html.simpleparser.HtmlWorker(Doc);

                // GetInstance attaches a PdfWriter to the response stream and must precede
                // Doc.Open. HtmlWorker then turns the grid's HTML into PDF elements added to Doc.
                // Doc.Close writes the rest of the PDF, so it must come before Response.End.
                iTextSharp.text.pdf.PdfWriter.GetInstance(Doc, HttpContext.Current.Response.OutputStream);
                Doc.Open();
                htmlparser.Parse(stringRead);

                Doc.Close();

                HttpContext.Current.Response.End();

            }
            catch (Exception)
            {
            }
        }


        public static void ConvertGridToExcel(GridView grdView, string fname, string caption)
        {
            try
            {
                string today = DateTime.Now.ToString().Replace('/', '_').Replace(' ', '_');
                fname = fname + "_" + today + ".xls";
                string attachment = "attachment; filename=" + fname;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.AddHeader("content-disposition", attachment);
                HttpContext.Current.Response.ContentType = "application/ms-excel";
                StringWriter sw = new StringWriter();
                HtmlTextWriter htw = new HtmlTextWriter(sw);
                // Works on the caller's grid as currently bound, and the AllowPaging change stays
                // on that grid for the rest of the request.
                grdView.AllowPaging = false;

                grdView.HeaderRow.BackColor = Color.Aqua;
                grdView.FooterRow.BackColor = Color.Aqua;
                // For a grid on a Page, RenderControl calls Page.VerifyRenderingInServerForm,
                // which throws unless the page overrides it. That exception is swallowed here, and
                // no file is sent.
                grdView.RenderControl(htw);
                // The .xls download is the grid's HTML markup written as text, not a binary
                // workbook.
                HttpContext.Current.Response.Write(sw.ToString());
                HttpContext.Current.Response.End();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same steps as ConvertDTToDoc, but on the caller's grid, so its current binding decides
        /// which rows appear.
        /// </summary>
        public static void ConvertGridToDoc(GridView grdView, string fname, string caption)
        {
            try
            {
                string today = DateTime.Now.ToString().Replace('/', '_').Replace(' ', '_');
                fname = fname + "_" + today + ".doc";
                string attachment = "attachment; filename=" + fname;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.AddHeader("content-disposition", attachment);
                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.ContentType = "application/vnd.ms-word ";
                StringWriter sw = new StringWriter();
                HtmlTextWriter htw = new HtmlTextWriter(sw);
                grdView.AllowPaging = false;

                grdView.HeaderRow.BackColor = Color.Aqua;
                grdView.FooterRow.BackColor = Color.Aqua;
                grdView.RenderControl(htw);
                HttpContext.Current.Response.Output.Write(sw.ToString());
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();

            }
            catch (Exception)
            {
            }
        }

        public static void ConvertGridToPDF(GridView grdView, string fname, string caption)
        {
            try
            {
                string today = DateTime.Now.ToString().Replace('/', '_').Replace(' ', '_');
                fname = fname + "_" + today + ".pdf";
                string attachment = "attachment; filename=" + fname;
                HttpContext.Current.Response.ContentType = "application/pdf";
                HttpContext.Current.Response.AddHeader("content-disposition", attachment);
                HttpContext.Current.Response.Cache.SetCacheability(
                                                       HttpCacheability.NoCache);

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                // Same PDF pipeline as ConvertDTToPDF, fed from the caller's grid. The grid must
                // render without throwing for any PDF bytes to reach the response.
                grdView.AllowPaging = false;
                grdView.HeaderRow.BackColor = Color.Aqua;
                grdView.FooterRow.BackColor = Color.Aqua;
                grdView.RenderControl(htmlWrite);


                StringReader stringRead = new StringReader(stringWrite.ToString());
                iTextSharp.text.Document Doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 10f, 10f, 10f, 0f);
                iTextSharp.text.html.simpleparser.HtmlWorker htmlparser = new iTextSharp.text.html.simpleparser.HtmlWorker(Doc);

                iTextSharp.text.pdf.PdfWriter.GetInstance(Doc, HttpContext.Current.Response.OutputStream);
                Doc.Open();
                htmlparser.Parse(stringRead);

                Doc.Close();

                HttpContext.Current.Response.End();

            }
            catch (Exception)
            {
            }
        }




    }
}

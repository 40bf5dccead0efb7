/*
 * Runs the export, download and image helpers inside a hosted ASP.NET application, where they
 * write to the HTTP response and resolve folders against the application path. HostedApp builds
 * one WebApp per test class through the xUnit class fixture and deletes its folder afterwards.
 * Each test hands WebApp.Run a page lambda and its arguments. Run executes the lambda in the
 * application's domain with a new HttpContext and session, and returns a serializable Reply with
 * the captured headers, the body bytes and the lambda's result. Paths, bytes and flags are
 * gathered inside the lambda and asserted on this side.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using iTextSharp.text.pdf;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>What a request handed back: the response's headers and body, and what the page returned.</summary>
    [Serializable]
    public sealed class Reply
    {
        /// <summary>
        /// Each header as a "name: value" line, in the order sent.
        /// </summary>
        public string Headers;
        /// <summary>
        /// Every byte written to the response, whether it came from memory or from a file.
        /// </summary>
        public byte[] Body;
        /// <summary>
        /// The page's return value. It crosses the application-domain boundary, so it must be
        /// serializable, as the arrays of strings, bytes and bools used here are.
        /// </summary>
        public object Value;

        /// <summary>
        /// Decodes Body as UTF-8 for the text exports. Binary bodies such as PDFs are read from
        /// Body instead.
        /// </summary>
        public string Text { get { return Encoding.UTF8.GetString(Body); } }
    }

    /// <summary>
    /// A hosted ASP.NET application (ApplicationHost) in a folder with this assembly in bin/ and
    /// the tests' App.config as its Web.config, so Server.MapPath works. Run executes a page (a
    /// lambda that captures nothing, so it can cross into the application's domain) in a request
    /// whose response is captured, with the signed-in session.
    /// </summary>
    public sealed class WebApp : MarshalByRefObject
    {
        public static WebApp Create(string dir)
        {
            // Copies every DLL beside this assembly into bin, and the test configuration file as
            // Web.config. File.Copy throws if a target exists, so dir must be new, and HostedApp
            // gives it a new Guid.
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(new Uri(typeof(WebApp).Assembly.CodeBase).LocalPath), "*.dll"))
            {
                File.Copy(file, Path.Combine(dir, "bin", Path.GetFileName(file)));
            }
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(dir, "Web.config"));
            // CreateApplicationHost creates an application domain rooted at dir and returns a
            // proxy to a WebApp made there. That is why WebApp derives from MarshalByRefObject.
            return (WebApp)ApplicationHost.CreateApplicationHost(typeof(WebApp), "/", dir);
        }

        /// <summary>
        /// A null lease never expires, so the proxy a test class holds stays usable across all its
        /// tests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Reply Run(Func<object[], object> page, params object[] args)
        {
            Request request = new Request();
            // The new HttpContext replaces any earlier one on this thread. It gets a new
            // in-process session with a 20-minute timeout, so every run starts with an empty
            // session.
            HttpContext.Current = new HttpContext(request);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // The session starts empty on each run, so the company name is set again here. The
            // exported sheet header is expected to carry it.
            SessionManager.CompanyName = "TellaVex Test Company";
            object value = page(args);
            // Flush pushes the buffered output through the Send overrides below, so Headers and
            // Body are full before they are read.
            HttpContext.Current.Response.Flush();
            return new Reply { Headers = request.Headers.ToString(), Body = request.Body.ToArray(), Value = value };
        }

        /// <summary>
        /// A worker request for Page.aspx with no query string, whose own output goes to
        /// TextWriter.Null. The overrides collect the headers and body instead.
        /// </summary>
        private sealed class Request : SimpleWorkerRequest
        {
            public readonly StringBuilder Headers = new StringBuilder();
            public readonly MemoryStream Body = new MemoryStream();

            public Request() : base("Page.aspx", "", TextWriter.Null)
            {
            }

            /// <summary>
            /// Known headers arrive as an index, which is turned back into the header's name.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value)
            {
                Headers.Append(GetKnownResponseHeaderName(index) + ": " + value + "\n");
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                Headers.Append(name + ": " + value + "\n");
            }

            public override void SendResponseFromMemory(byte[] data, int length)
            {
                Body.Write(data, 0, length);
            }

            /// <summary>
            /// A negative length means the rest of the file from offset. For example, offset 10 in
            /// a 100-byte file with length -1 writes 90 bytes.
            /// </summary>
            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                byte[] bytes = File.ReadAllBytes(filename);
                Body.Write(bytes, (int)offset, length < 0 ? bytes.Length - (int)offset : (int)length);
            }
        }
    }

    /// <summary>The hosted application of a test class in a temp folder, removed after it.</summary>
    public sealed class HostedApp : IDisposable
    {
        /// <summary>
        /// A new Guid in the folder name keeps each test class's application apart and lets
        /// WebApp.Create copy files without collisions.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mivivik-web-" + Guid.NewGuid().ToString("N"));
        public readonly WebApp App;

        public HostedApp()
        {
            App = WebApp.Create(dir);
        }

        public void Dispose()
        {
            // Removes the folder with everything that was copied or written into it.
            Directory.Delete(dir, true);
        }
    }

    /// <summary>Export and download, images and uploads, inside the hosted application.</summary>
    public class HostedAppTests : SignedInPage, IClassFixture<HostedApp>
    {
        private readonly WebApp app;

        public HostedAppTests(HostedApp hosted)
        {
            app = hosted.App;
        }

        /// <summary>
        /// Rows are numbered from 1, with a quantity ten times the number, so Stock(3) ends with
        /// Chair 3 and 30.
        /// </summary>
        private static DataTable Stock(int rows)
        {
            DataTable dt = new DataTable("Stock");
            dt.Columns.Add("ItemID", typeof(Guid));
            dt.Columns.Add("ItemName", typeof(string));
            dt.Columns.Add("Quantity", typeof(int));
            for (int i = 1; i <= rows; i++)
            {
                dt.Rows.Add(Guid.NewGuid(), "Chair " + i, i * 10);
            }
            return dt;
        }

        /// <summary>
        /// With two rows a page, the bound grid holds only the first page. So Grid(3) shows Chair 1
        /// and Chair 2 but not Chair 3.
        /// </summary>
        private static GridView Grid(int rows)
        {
            GridView grid = new GridView { AllowPaging = true, PageSize = 2, DataSource = Stock(rows) };
            grid.DataBind();
            return grid;
        }

        /// <summary>The file of the download folder whose name starts with name.</summary>
        private static string Exported(string name)
        {
            // Single throws unless exactly one file matches, so every name passed in comes from a
            // new Guid.
            return Directory.GetFiles(Constants.DownloadFldr, name + "_*").Single();
        }

        [Fact]
        public void ExportedSheetIsWrittenUnderTheDownloadFolderAndDownloaded()
        {
            // The lambda gets the file-name prefix and returns the expected Downloads folder, the
            // written path and the file's bytes.
            Reply r = app.Run(a =>
            {
                ExportToExcel.ConvertDtToExcel(Stock(3), (string)a[0], "stock report");
                string file = Exported((string)a[0]);
                ExportToExcel.DownloadSampleFile(file, "Stock.xls");
                return new object[] { Path.Combine(HttpRuntime.AppDomainAppPath, "Downloads"), file, File.ReadAllBytes(file) };
            }, "Stock" + Guid.NewGuid().ToString("N"));
            object[] v = (object[])r.Value;
            // The file sits directly in the application's Downloads folder. The response body
            // equals its bytes, so the file is sent unchanged.
            Assert.Equal(v[0], Path.GetDirectoryName((string)v[1]));
            Assert.EndsWith(".xls", (string)v[1]);
            Assert.Equal(v[2], r.Body);
            Assert.Contains("Content-Type: application/vnd.ms-excel", r.Headers);
            Assert.Contains("filename=Stock.xls", r.Headers);
            string sheet = r.Text;
            // The sheet is XML Spreadsheet markup. It carries the company name, the title in upper
            // case and a worksheet named REPORT, and writes numbers with the Number type. The Guid
            // column ItemID is left out while ItemName stays.
            Assert.Contains(">TellaVex Test Company<", sheet);
            Assert.Contains(">STOCK REPORT<", sheet);
            Assert.Contains("ss:Name=\"REPORT\"", sheet);
            Assert.Contains("<Cell><Data ss:Type=\"String\">Chair 3</Data></Cell><Cell><Data ss:Type=\"Number\">30</Data></Cell>", sheet);
            Assert.Contains(">ItemName<", sheet);
            Assert.DoesNotContain("ItemID", sheet);
        }

        [Fact]
        public void SheetsOfEveryKindAndOfMoreThanTenThousandRowsZipped()
        {
            Reply r = app.Run(a =>
            {
                string u = (string)a[0];
                DataSet ds = new DataSet();
                ds.Tables.Add(Stock(1));
                // Even with a null title, the dataset sheet gets the REPORT heading. The ItemID
                // column is still expected in the caller's table afterwards.
                ExportToExcel.ConvertDsToExcel(ds, "Ds" + u, null);
                // The XLSX and CSV calls are both expected to write files ending in .xls.
                ExportToExcel.ConvertDtToXLSX(Stock(1), "Xlsx" + u, "x");
                ExportToExcel.ConvertDtToCSV(Stock(1), "Csv" + u, "x");
                // 10001 rows is past ten thousand, and that file comes out as a zip holding a .xls
                // sheet that still has the last row.
                ExportToExcel.ConvertDtToExcel(Stock(10001), "Big" + u, "x");
                // A null table neither throws nor writes a file. The count of four files matching
                // u below comes only from the Ds, Xlsx, Csv and Big exports.
                ExportToExcel.ConvertDtToExcel(null, "Null" + u, "x");
                // A dataset with no tables throws a plain Exception that carries the message of
                // the failed table lookup.
                string empty = Assert.Throws<Exception>(() => ExportToExcel.ConvertDsToExcel(new DataSet(), "None" + u, "x")).Message;
                return new object[] { ds.Tables[0].Columns.Contains("ItemID"), File.ReadAllText(Exported("Ds" + u)), Exported("Xlsx" + u), Exported("Csv" + u), Exported("Big" + u),
                    Directory.GetFiles(Constants.DownloadFldr, "*" + u + "*").Length, empty };
            }, Guid.NewGuid().ToString("N"));
            object[] v = (object[])r.Value;
            Assert.True((bool)v[0]);
            Assert.Contains(">REPORT<", (string)v[1]);
            Assert.EndsWith(".xls", (string)v[2]);
            Assert.EndsWith(".xls", (string)v[3]);
            using (ZipArchive zip = new ZipArchive(File.OpenRead((string)v[4])))
            using (StreamReader sheet = new StreamReader(zip.Entries.Single(e => e.Name.EndsWith(".xls")).Open()))
            {
                Assert.Contains(">Chair 10001<", sheet.ReadToEnd());
            }
            Assert.Equal(4, v[5]);
            Assert.Equal("Cannot find table 0.", v[6]);
        }

        [Fact]
        public void TableGoesToTheResponseAsDocAndPdfButNothingWithoutRows()
        {
            // The doc export writes HTML table markup straight to the response, with a Word
            // content type. The filename is Stock_, some suffix, then .doc.
            Reply doc = app.Run(a => { ExportToExcel.ConvertDTToDoc(Stock(2), "Stock", "x"); return null; });
            Assert.Contains("Content-Type: application/vnd.ms-word", doc.Headers);
            Assert.Matches("filename=Stock_.*\\.doc", doc.Headers);
            Assert.Matches("<th scope=\"col\">ItemName</th>[\\s\\S]*<td>Chair 2</td><td>20</td>", doc.Text);

            Reply pdf = app.Run(a => { ExportToExcel.ConvertDTToPDF(Stock(2), "Stock", "x"); return null; });
            Assert.Contains("Content-Type: application/pdf", pdf.Headers);
            Assert.Matches("filename=Stock_.*\\.pdf", pdf.Headers);
            // iTextSharp parses the PDF body. Both rows fit on one page, and the cell text shows
            // as a literal string in the page content.
            PdfReader reader = new PdfReader(pdf.Body);
            Assert.Equal(1, reader.NumberOfPages);
            Assert.Contains("(Chair 2)", Encoding.ASCII.GetString(reader.GetPageContent(1)));

            // With no rows, neither export writes anything to the response.
            Assert.Empty(app.Run(a => { ExportToExcel.ConvertDTToDoc(Stock(0), "Stock", "x"); return null; }).Body);
            Assert.Empty(app.Run(a => { ExportToExcel.ConvertDTToPDF(Stock(0), "Stock", "x"); return null; }).Body);
        }

        [Fact]
        public void GridGoesToTheResponseWithTheRowsItHasBound()
        {
            // The grid export uses application/ms-excel, unlike the file export. It renders only
            // the rows the grid bound, so Chair 3 on page two is missing.
            Reply xls = app.Run(a => { ExportToExcel.ConvertGridToExcel(Grid(3), "Grid", "x"); return null; });
            Assert.Contains("Content-Type: application/ms-excel", xls.Headers);
            Assert.Matches("filename=Grid_.*\\.xls", xls.Headers);
            Assert.Contains("<td>Chair 2</td>", xls.Text);
            Assert.DoesNotContain("Chair 3", xls.Text);

            Reply doc = app.Run(a => { ExportToExcel.ConvertGridToDoc(Grid(2), "Grid", "x"); return null; });
            Assert.Contains("Content-Type: application/vnd.ms-word", doc.Headers);
            Assert.Contains("<td>Chair 2</td>", doc.Text);

            Reply pdf = app.Run(a => { ExportToExcel.ConvertGridToPDF(Grid(2), "Grid", "x"); return null; });
            Assert.Contains("Content-Type: application/pdf", pdf.Headers);
            Assert.Contains("(Chair 2)", Encoding.ASCII.GetString(new PdfReader(pdf.Body).GetPageContent(1)));
        }

        [Fact]
        public void TextFileIsDownloadedAndAMissingOneSendsNothing()
        {
            Reply r = app.Run(a =>
            {
                string file = Path.Combine(Constants.DownloadFldr, "notes.txt");
                File.WriteAllText(file, "Stock taken on 1 April");
                ExportToExcel.DownloadFile(file, "notes.txt");
                return null;
            });
            // The file's text is sent as the body with application/txt. A missing file sends an
            // empty body, and Run still returns without an exception.
            Assert.Equal("Stock taken on 1 April", r.Text);
            Assert.Contains("Content-Type: application/txt", r.Headers);
            Assert.Contains("filename=notes.txt", r.Headers);
            Assert.Empty(app.Run(a => { ExportToExcel.DownloadFile(Path.Combine(Constants.DownloadFldr, "missing.txt"), "missing.txt"); return null; }).Body);
        }

        [Fact]
        public void BarcodeImageIsSavedLoadedIntoARowAndUploadsCleanedUp()
        {
            Reply r = app.Run(a =>
            {
                // The image saved under the Uploads folder is expected to be a 205 by 60 JPEG,
                // named with the code, an underscore, 14 digits and .jpeg.
                string folder = Constants.FileUploadFldr, path = Helper.SaveImage("1234567", folder);
                DataTable dt = new DataTable();
                Helper.AddImageColumn(dt, "Barcode");
                DataRow row = dt.Rows.Add(), missing = dt.Rows.Add();
                // LoadImage puts the file's bytes into the row. For a missing file it leaves the
                // cell null.
                Helper.LoadImage(row, "Barcode", path);
                Helper.LoadImage(missing, "Barcode", Path.Combine(folder, "missing.jpeg"));
                // scan.jpeg does not match the saved-file pattern, so saved lists only the new
                // image. The clean-up must remove both files for the count to come out as zero.
                File.WriteAllBytes(Path.Combine(folder, "scan.jpeg"), (byte[])row["Barcode"]);
                string[] saved = Directory.GetFiles(folder, "1234567_*.jpeg");
                byte[] bytes = File.ReadAllBytes(path);
                Helper.ImageCleanUp(folder);
                // Cleaning up a folder that does not exist is expected not to throw.
                Helper.ImageCleanUp(Path.Combine(folder, "none"));
                return new object[] { Path.Combine(HttpRuntime.AppDomainAppPath, "Uploads"), path, bytes, row["Barcode"], missing.IsNull("Barcode"), Directory.GetFiles(folder).Length, saved };
            });
            object[] v = (object[])r.Value;
            Assert.StartsWith((string)v[0], (string)v[1]);
            Assert.Matches("1234567_\\d{14}\\.jpeg$", (string)v[1]);
            Assert.Equal(v[2], v[3]);
            using (Bitmap bmp = new Bitmap(new MemoryStream((byte[])v[2])))
            {
                Assert.Equal(ImageFormat.Jpeg, bmp.RawFormat);
                Assert.Equal(new Size(205, 60), bmp.Size);
                // The bottom-right pixel is near white and some pixel in the top 30 rows is dark.
                // So the image has a light background with dark marks drawn on it.
                Assert.True(bmp.GetPixel(204, 59).GetBrightness() > 0.9);
                Assert.Contains(Enumerable.Range(0, 205 * 30), i => bmp.GetPixel(i % 205, i / 205).GetBrightness() < 0.3);
            }
            Assert.True((bool)v[4]);
            Assert.Equal(0, v[5]);
            // Only the one saved image matched the pattern before the clean-up.
            Assert.Equal(new[] { v[1] }, v[6]);
        }
    }
}

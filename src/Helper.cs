/*
 * Static helpers for an ASP.NET Web Forms application: input checks for phone numbers, pin codes,
 * dates, PAN, GSTIN and e-mail; calendar arithmetic; fixed-width text padding; HTML-to-text
 * stripping; barcode image files; and report shaping over DataTables. Nothing here keeps state
 * between calls, but several methods read HttpContext.Current and so work only during a request.
 * The report helpers are meant to run in sequence: AddSubTotal builds grouped rows with "SUB
 * TOTAL:" lines, AddGrandTotal appends one "GRAND TOTAL:" line, and AddSerialNo numbers only the
 * data rows. Most methods swallow exceptions and return false or an empty string, while a few
 * rethrow them as a plain Exception.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MiviVik
{


    public static class Helper
    {
        #region Generic

        /// <summary>
        /// Renames only when the old name exists, so a missing column is a silent no-op rather than
        /// an exception.
        /// </summary>
        public static void RenameColumn(DataTable dt, String OldColumnName, String NewColumnName)
        {
            if (dt.Columns.Contains(OldColumnName))
            {
                dt.Columns[OldColumnName].ColumnName = NewColumnName;
            }
        }
        /// <summary>
        /// Removes the column only if present; a missing name leaves the table unchanged.
        /// </summary>
        public static void DeleteColumn(DataTable dt, String ColumnName)
        {
            if (dt.Columns.Contains(ColumnName))
            {
                dt.Columns.Remove(ColumnName);
            }
        }

        /// <summary>
        /// Only the first table of the DataSet is examined; columns of the same name in other
        /// tables are kept.
        /// </summary>
        public static void DeleteColumn(DataSet ds, String ColumnName)
        {
            if (ds.Tables[0].Columns.Contains(ColumnName))
            {
                ds.Tables[0].Columns.Remove(ColumnName);
            }
        }
        #endregion

        #region Validations

        /// <summary>
        /// Checks length only: any non-empty value of 10 or more characters passes, whatever the
        /// characters are; null or empty passes exactly when IsRequired is false.
        /// </summary>
        public static bool ValidateMobleNo(string value, bool IsRequired)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length < 10)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (IsRequired)
                {
                    return false;
                }
                return true;
            }

        }
        /// <summary>
        /// Same shape as ValidateMobleNo with a minimum of 8 characters, so "1234567" fails and
        /// "12345678" passes.
        /// </summary>
        public static bool ValidatePhoneNo(string value, bool IsRequired)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length < 8)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (IsRequired)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Non-empty values need at least 3 characters; null or empty is accepted unless IsRequired
        /// is set.
        /// </summary>
        public static bool ValidatePincode_NonIndia(string value, bool IsRequired)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length < 3)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (IsRequired)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Non-empty values must be exactly 6 characters long, so "56001" and "5600012" both fail;
        /// characters are not checked for digits.
        /// </summary>
        public static bool ValidatePincode_India(string value, bool IsRequired)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length != 6)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (IsRequired)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True when the parsed date is not later than the current moment; any failure thrown
        /// during conversion by GenericConversion.ConvertToDateTime is reported as false rather
        /// than propagated.
        /// </summary>
        public static bool ValidateDateByCurrentDate(string strDate)
        {
            try
            {
                if (GenericConversion.ConvertToDateTime(strDate) <= GenericConversion.ConvertToDateTime(DateTime.Now))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the from-date is on or before the to-date, so equal dates pass; a conversion
        /// failure on either string yields false.
        /// </summary>
        public static bool ValidateFromDateAndTodate(string strFromDate, string strToDate)
        {
            try
            {
                if (GenericConversion.ConvertToDateTime(strFromDate) <= GenericConversion.ConvertToDateTime(strToDate))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        #endregion

        #region GenericLibrary

        /// <summary>
        /// Invalid input, such as month 13, makes DateTime.DaysInMonth throw; it is rethrown as a
        /// plain Exception carrying only the message.
        /// </summary>
        public static int GetTotalDaysInMonth(int Year, int Month)
        {
            try
            {
                return DateTime.DaysInMonth(Year, Month);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Building the DateTime validates the day, so day 31 in a 30-day month throws and is
        /// rewrapped as a plain Exception.
        /// </summary>
        public static bool IsSunday(int Year, int Month, int day)
        {
            try
            {
                DateTime splDt = new DateTime(Year, Month, day);
                if (splDt.DayOfWeek == DayOfWeek.Sunday)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Walks every day from 1 to the month's last day and counts Sundays; a 30-day month whose
        /// first day is a Sunday gives 5 (days 1, 8, 15, 22, 29).
        /// </summary>
        public static int GetTotalSundayInMonth(int Year, int Month)
        {
            try
            {
                DateTime Dt = new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month));
                int TotalDays = Dt.Day;
                int TotalSunday = 0;
                for (int counter = 0; counter < TotalDays; counter++)
                {
                    DateTime temp = new DateTime(Year, Month, counter + 1);
                    if (temp.DayOfWeek == DayOfWeek.Sunday)
                    {
                        TotalSunday++;
                    }
                }
                return TotalSunday;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Keeps trimmed entries whose length is 6 to 10 characters, packs them to the front in
        /// their original order, and shrinks the array to the kept count; for {"560001", " 12 ",
        /// "1234567890 "} the result is {"560001", "1234567890"}. A null element makes Trim throw.
        /// </summary>
        public static string[] GetValidPinCode(string[] arrStrPincode)
        {
            string[] arrStrNewPincode = new string[arrStrPincode.Length];
            int TempCounter = 0;
            foreach (string Pincode in arrStrPincode)
            {
                string tempPincode = Pincode.Trim();
                if (tempPincode.Length >= 6 && tempPincode.Length <= 10)
                {
                    arrStrNewPincode[TempCounter] = tempPincode;
                    TempCounter++;
                }
            }
            Array.Resize(ref arrStrNewPincode, TempCounter);
            return arrStrNewPincode;
        }

        /// <summary>
        /// Returns true only when the whole string is one or more decimal digits; null makes
        /// IsMatch throw, which is caught and gives false.
        /// </summary>
        public static bool IsNotAlphabet(string MyAwb)
        {
            bool isNotAlphabetOnly = false;
            try
            {
                Regex Chk = new Regex(@"^\d+$");
                isNotAlphabetOnly = Chk.IsMatch(MyAwb);
            }
            catch (Exception)
            {
            }
            return isNotAlphabetOnly;
        }


        #endregion

        #region Print

        /// <summary>
        /// Method is use to print empty lines in same txtfile
        /// </summary>
        /// <param name="strBuild"></param>
        /// <param name="LineNos"></param>
        public static void SkipLine(StringBuilder strBuild, int LineNos)
        {
            // Appends LineNos empty lines; zero or a negative count appends nothing.
            for (int count = 1; count <= LineNos; count++)
            {
                strBuild.AppendLine("");
            }
        }

        /// <summary>
        /// Method Prints Spaces
        /// </summary>
        /// <param name="strBuild"></param>
        /// <param name="space"></param>
        public static void PrintSpace(StringBuilder strBuild, int space)
        {
            // The string starts with one space before the loop adds more, so the output is space +
            // 1 characters: 3 gives four spaces and 0 still gives one.
            int count;
            string strlen = " ";
            for (count = 1; count <= space; count++)
            {
                strlen += " ";
            }
            strBuild.Append(strlen);
        }

        /// <summary>
        /// Prints the given number of spaces.
        /// </summary>
        public static void PrintSingleSpace(StringBuilder strBuild, int space)
        {
            // Unlike PrintSpace, starts empty, so exactly space characters are appended and 0
            // appends nothing.
            int count;
            string strlen = "";
            for (count = 1; count <= space; count++)
            {
                strlen += " ";
            }
            strBuild.Append(strlen);
        }

        /// <summary>
        /// Method is use to print - in same txtfile
        /// </summary>
        public static void PrintDash(StringBuilder strBuild, int Dash)
        {
            // Starts with one dash, so Dash + 1 dashes are appended: 5 gives six dashes.
            int count;
            string strlen = "-";
            for (count = 1; count <= Dash; count++)
            {
                strlen += "-";
            }
            strBuild.Append(strlen);
        }

        #endregion

        #region AWB Common Function


        /// <summary>
        /// Turns HTML into one line of text: whitespace is normalised, head, script and style
        /// blocks are dropped, cell, line and block tags become tabs and carriage returns, every
        /// remaining tag is removed, known entities are mapped, runs of breaks and tabs are
        /// shortened, and finally every carriage return becomes a space. Any exception, including a
        /// null source, returns the input unchanged.
        /// </summary>
        public static string GetPlainTextFromHTMLText(string source)
        {
            try
            {
                //Save the source
                string result = source;

                //Remove all <CR> and <LF> and <TAB>
                result = result.Replace("\r", " ");
                // Line breaks are flattened first so that the later ".*" patterns, which do not
                // match newlines, can span a whole block.
                result = result.Replace("\n", " ");
                result = result.Replace("\t", string.Empty);

                //Remove all 2 or more space to single space
                result = Regex.Replace(result,
                                       @"( )+", " ");

                //Remove the header (prepare first by clearing attributes)
                result = Regex.Replace(result,
                         @"<( )*head([^>])*>", "<head>",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(<( )*(/)( )*head( )*>)", "</head>",
                         RegexOptions.IgnoreCase);
                // Greedy match: everything from the first <head> to the last </head> is removed in
                // one step.
                result = Regex.Replace(result,
                         "(<head>).*(</head>)", string.Empty,
                         RegexOptions.IgnoreCase);

                //remove all scripts (prepare first by clearing attributes)
                result = Regex.Replace(result,
                         @"<( )*script([^>])*>", "<script>",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(<( )*(/)( )*script( )*>)", "</script>",
                         RegexOptions.IgnoreCase);
                // Lazy match, so each script block is removed separately and text between two
                // scripts survives.
                result = Regex.Replace(result,
                         @"(<script>).*?(</script>)", string.Empty,
                         RegexOptions.IgnoreCase);

                //remove all styles (prepare first by clearing attributes)
                result = Regex.Replace(result,
                         @"<( )*style([^>])*>", "<style>",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(<( )*(/)( )*style( )*>)", "</style>",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(<style>).*?(</style>)", string.Empty,
                         RegexOptions.IgnoreCase);

                //insert tabs in spaces of <td> tags
                result = Regex.Replace(result,
                         @"<( )*td([^>])*>", "\t",
                         RegexOptions.IgnoreCase);

                //insert line breaks in places of <BR> and <LI> tags
                result = Regex.Replace(result,
                         @"<( )*br( )*>", "\r",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"<( )*li( )*>", "\r",
                         RegexOptions.IgnoreCase);

                //insert line paragraphs (double line breaks) in place
                //if <P>, <DIV> and <TR> tags
                result = Regex.Replace(result,
                         @"<( )*div([^>])*>", "\r\r",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"<( )*tr([^>])*>", "\r\r",
                         RegexOptions.IgnoreCase);
                // This also matches any tag starting with "p", such as <pre> or <param>, because
                // the pattern only requires "p" after the angle bracket.
                result = Regex.Replace(result,
                         @"<( )*p([^>])*>", "\r\r",
                         RegexOptions.IgnoreCase);

                //Finally, remove all HTML tags
                result = Regex.Replace(result,
                         @"<[^>]*>", string.Empty,
                         RegexOptions.IgnoreCase);

                //replace special characters:
                result = Regex.Replace(result,
                         @"&nbsp;", " ",
                         RegexOptions.IgnoreCase);

                result = Regex.Replace(result,
                         @"&bull;", " * ",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&lsaquo;", "<",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&rsaquo;", ">",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&trade;", "(tm)",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&frasl;", "/",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&lt;", "<",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&gt;", ">",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&copy;", "(c)",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"&reg;", "(r)",
                         RegexOptions.IgnoreCase);
                // Catch-all for entities not mapped above: any "&" followed by 2 to 6 characters
                // and ";" is deleted, so "&amp;" disappears instead of becoming "&".
                result = Regex.Replace(result,
                         @"&(.{2,6});", string.Empty,
                         RegexOptions.IgnoreCase);

                //Replace all <LF> with <CR>
                result = result.Replace("\n", "\r");

                //Finally, 3 or more CR is treated as 2 CR only
                //repeat first for trailing tab(s) and spaces
                result = Regex.Replace(result,
                         @"(\r)( )+(\r)", "\r\r",
                         RegexOptions.IgnoreCase);
                // These four passes strip spaces trapped between tabs and returns so the
                // collapsing below sees adjacent control characters.
                result = Regex.Replace(result,
                         @"(\t)( )+(\t)", "\t\t",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(\t)( )+(\r)", "\t\r",
                         RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                         @"(\r)( )+(\t)", "\r\t",
                         RegexOptions.IgnoreCase);

                //collapse multiple tabs by placing all the following tabs on the first tab.
                result = Regex.Replace(result,
                         @"(\r)(\t)+(\r)", "\r\r",
                         RegexOptions.IgnoreCase);
                // A line-leading run of tabs becomes a single tab, e.g. "\r\t\t\tX" becomes
                // "\r\tX".
                result = Regex.Replace(result,
                         @"(\r)(\t)+", "\r\t",
                         RegexOptions.IgnoreCase);

                //collapse repeated line breaks and tabs here:
                string replacement3StringFrom = "\r\r\r";
                string replacement5StringFrom = "\t\t\t\t\t";
                // The bound is re-read each pass as the string shrinks; on every pass a longer run
                // of returns is cut to two and a longer run of tabs to four, e.g. five returns
                // become four on the first pass and then two on the next.
                for (int i = 0; i < result.Length; i++)
                {
                    //replace all 3 or more line breaks here:
                    result = result.Replace(replacement3StringFrom, "\r\r");
                    //replace all 5 or more tabs here:
                    result = result.Replace(replacement5StringFrom, "\t\t\t\t");
                    replacement3StringFrom += "\r";
                    replacement5StringFrom += "\t";
                }

                //replace all <CR> with space here:
                result = result.Replace("\r", " ");

                // Tabs from <td> conversion remain in the result, while all former line breaks are
                // now spaces.
                return result;
            }
            catch
            {
                return source;
            }
        }



        /// <summary>
        /// Returns Client System IP and convert if IP Address is ::1 in 127.0.0.1
        /// </summary>
        public static string GetIPAddress()
        {
            // Prefers the X-Forwarded-For header, taken whole and unsplit, over the socket
            // address; the IPv6 loopback is rewritten to the IPv4 form. With no current
            // HttpContext the access throws and an empty string is returned.
            try
            {
                HttpContext context = HttpContext.Current;
                string ipAddress = string.Empty;

                if (context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                    ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
                else if (!String.IsNullOrWhiteSpace(context.Request.UserHostAddress))
                    ipAddress = context.Request.UserHostAddress;

                if (ipAddress == "::1")
                    ipAddress = "127.0.0.1";

                return ipAddress;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }




        /// <summary>
        /// Uses the current thread culture, so the name follows the request's language; month
        /// values outside 1 to 13 throw.
        /// </summary>
        public static string GetMonthName(int Month)
        {
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month);
        }

        /// <summary>
        /// Accepts 0 to 23 after conversion through GenericConversion.ConvertToInt16; anything that
        /// fails to convert returns false.
        /// </summary>
        public static bool ValidateHour(string Hour)
        {
            try
            {
                short hour = GenericConversion.ConvertToInt16(Hour);
                if (hour >= 0 && hour <= 23)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Accepts 0 to 59; conversion failures return false instead of throwing.
        /// </summary>
        public static bool ValidateMinute(string Minute)
        {
            try
            {
                short minute = GenericConversion.ConvertToInt16(Minute);
                if (minute >= 0 && minute <= 59)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Draws the AWB text, wrapped in asterisks (the Code 39 start and stop character), in
        /// black on a white 205 by 60 bitmap with a barcode font, saves it as a JPEG named after
        /// the AWB and a timestamp to the second, and returns the full path. Two calls for the same
        /// AWB within one second write to the same file.
        /// </summary>
        public static string SaveImage(string Awb, string FolderPath)
        {
            int IWidth = 205;
            int IHeight = 60;

            string StrToPrint = "*";
            string StrConv = StrToPrint + Awb + StrToPrint;
            string imgName = Awb + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".jpeg";
            //Create a New Blank Bitmap, Create a new Graphics Object

            string ImgToWrite = Path.Combine(FolderPath, imgName);
            using (Bitmap bmp = new Bitmap(IWidth, IHeight))
            {
                // Font This Time Will Be The New Barcode Font - SaveImage
                Font sF = new Font("IDAutomationHC39M", 12);
                Graphics g = Graphics.FromImage(bmp);
                // Create A Background SolidBrush
                SolidBrush br = new SolidBrush(Color.White);

                //Create A Forecolor SolidBrush
                SolidBrush fr = new SolidBrush(Color.Black);

                // Create 'New Bitmap' Space Rectangle Which Is The Same Dimensions As Our Image
                RectangleF rf = new RectangleF(0, 0, IWidth, IHeight);

                //Fill The Background Of The New Space Image
                g.FillRectangle(br, rf);

                //Write The Barcode Text To The Graphics Surface Using The New Barcode Font
                g.DrawString(StrConv, sF, fr, rf);

                //Save Our Work!
                g.Save();
                // Exceptions are not caught here; if saving fails, the disposals that follow are
                // skipped and the error reaches the caller.
                bmp.Save(ImgToWrite, System.Drawing.Imaging.ImageFormat.Jpeg);
                sF.Dispose();
                g.Dispose();
                br.Dispose();
                fr.Dispose();

            }


            return ImgToWrite;
        }

        /// <summary>
        /// Adds a byte-array column to hold images loaded by LoadImage; any failure, such as a
        /// duplicate column name, is silently ignored.
        /// </summary>
        public static void AddImageColumn(DataTable objDataTable, string strFieldName)
        {
            try
            {
                DataColumn dColImage = new DataColumn(strFieldName, Type.GetType("System.Byte[]"));
                objDataTable.Columns.Add(dColImage);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the whole file into one byte array and stores it in the named column of the row; a
        /// missing file or an unknown column leaves the row unchanged with no error raised.
        /// </summary>
        public static void LoadImage(DataRow objDataRow, string strImageFieldName, string FilePath)
        {
            try
            {
                FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);

                byte[] btyImage = new byte[fs.Length];
                fs.Read(btyImage, 0, Convert.ToInt32(fs.Length));
                fs.Close();

                objDataRow[strImageFieldName] = btyImage;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Deletes every file directly inside the folder, leaving subfolders alone; the first file
        /// that cannot be deleted ends the loop silently, so the files after it remain.
        /// </summary>
        public static void ImageCleanUp(string FolderPath)
        {

            try
            {
                if (Directory.Exists(FolderPath))
                {
                    // Get a reference to a directory.
                    DirectoryInfo di = new DirectoryInfo(FolderPath);
                    // Call GetFiles on the directory object and iterate through the results.
                    foreach (FileInfo fiTemp in di.GetFiles())
                    {
                        fiTemp.Delete();
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Sends a reverse-geocoding request to the public maps API and loads the XML reply into a
        /// DataSet. The first table's status decides the outcome: with rows present and no
        /// "ZERO_RESULTS", the formatted address of the first "result" row is returned; otherwise
        /// the fixed text "Address not found !" is returned. Network or parsing failures, or a
        /// reply missing the expected tables, give an empty string.
        /// </summary>
        public static string GetLocation(string Latitude, string Longitude)
        {
            try
            {
                string address = string.Empty;
                string requestUri = string.Format("http://maps.google.com/maps/api/geocode/xml?latlng={0},{1}&sensor=false", Latitude, Longitude);

                using (WebResponse request = WebRequest.Create(requestUri).GetResponse())
                {
                    using (StreamReader reader = new StreamReader(request.GetResponseStream(), Encoding.UTF8))
                    {
                        DataSet dsResult = new DataSet();
                        dsResult.ReadXml(reader);

                        if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0 && dsResult.Tables[0].Rows[0]["status"].ToString() != "ZERO_RESULTS")
                        {
                            address = dsResult.Tables["result"].Rows[0]["formatted_address"].ToString();
                        }
                        else
                        {
                            return "Address not found !";
                        }
                    }
                }
                return address;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns the trimmed text before the first "~", or before the first "-" when there is no
        /// "~"; "DEL ~ Delhi" gives "DEL" and "A-B~C" gives "A-B". With neither separator, or null
        /// input, the result is empty.
        /// </summary>
        public static string GetCode(string Value)
        {
            try
            {
                string Code = string.Empty;
                if (Value.Contains("~"))
                {
                    Code = Value.Substring(0, Value.IndexOf("~")).Trim();
                }
                else if (Value.Contains("-"))
                {
                    Code = Value.Substring(0, Value.IndexOf("-")).Trim();
                }
                return Code;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Mirror of GetCode: returns the trimmed text after the first "~", else after the first
        /// "-", so "BOM-Mumbai" gives "Mumbai"; no separator or null gives an empty string.
        /// </summary>
        public static string GetName(string Value)
        {
            try
            {
                string Name = string.Empty;
                if (Value.Contains("~"))
                {
                    Name = Value.Substring(Value.IndexOf("~") + 1).Trim();
                }
                else if (Value.Contains("-"))
                {
                    Name = Value.Substring(Value.IndexOf("-") + 1).Trim();
                }
                return Name;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Groups report rows by the distinct combinations of the TotalGroupBy columns and copies
        /// each group into a clone of the table, followed by one "SUB TOTAL:" row in column 0 that
        /// carries the sum of each TotalOf column present. For a group with Amount 10 and 20, the
        /// subtotal row shows Amount "30". Column 0 must accept a string.
        /// </summary>
        public static DataTable AddSubTotal(DataTable dtMainReport, string[] TotalGroupBy, string[] TotalOf)
        {
            DataTable dt = dtMainReport.DefaultView.ToTable(true, TotalGroupBy);

            string strQuery = string.Empty;
            DataTable dtManipulatedTable = dtMainReport.Clone();

            foreach (DataRow row in dt.Rows)
            {
                strQuery = string.Empty;
                foreach (DataColumn dc in dt.Columns)
                {
                    if (string.IsNullOrEmpty(strQuery))
                    {
                        // Group values are quoted, with single quotes doubled, so a value such as
                        // O'Neil forms a valid equality filter for DataTable.Select.
                        strQuery = "[" + dc.ColumnName + "]" + "=" + "'" + row[dc.ColumnName].ToString().Replace("'", "''") + "'";
                    }
                    else
                    {
                        strQuery = strQuery + " And " + "[" + dc.ColumnName + "]" + "=" + "'" + row[dc.ColumnName].ToString().Replace("'", "''") + "'";
                    }
                }

                DataRow[] Rows = dtMainReport.Select(strQuery);
                if (Rows != null && Rows.Length != 0)
                {
                    DataTable dtTemp = Rows.CopyToDataTable();
                    decimal Total;
                    DataRow NewRow = null;

                    foreach (string h in TotalOf)
                    {
                        if (dtTemp.Columns.Contains(h))
                        {
                            // Nulls are excluded from SUM; if the result does not parse as a
                            // decimal, Total falls back to 0.
                            decimal.TryParse(dtTemp.Compute("SUM([" + h + "])", "[" + h + "] is not null ").ToString(), out Total);
                            // The first total column creates the subtotal row; later columns see
                            // it as the last row and write into the same row instead of adding
                            // another.
                            if (dtTemp.Rows[dtTemp.Rows.Count - 1][0].ToString().ToUpper() == "SUB TOTAL:")
                            {

                                NewRow[h] = Total.ToString();
                            }
                            else
                            {
                                NewRow = dtTemp.NewRow();

                                NewRow[h] = Total.ToString();
                                NewRow[0] = "SUB TOTAL:";
                                dtTemp.Rows.Add(NewRow);
                            }
                        }
                    }
                    foreach (DataRow item in dtTemp.Rows)
                    {
                        dtManipulatedTable.ImportRow(item);
                    }
                }
            }
            return dtManipulatedTable;
        }
        /// <summary>
        /// Appends one "GRAND TOTAL:" row to the shaped table and fills each TotalOf column with a
        /// sum taken over the original report, so subtotal rows are not counted twice. Call it
        /// after AddSubTotal so the grand total lands at the end.
        /// </summary>
        public static DataTable AddGrandTotal(DataTable dtMainReport, DataTable dtManipulatedTable, string[] TotalOf)
        {
            Decimal Total;
            DataRow NewRow = dtManipulatedTable.NewRow();

            NewRow[0] = "GRAND TOTAL:";
            dtManipulatedTable.Rows.Add(NewRow);
            foreach (string h in TotalOf)
            {
                if (dtMainReport.Columns.Contains(h))
                {
                    decimal.TryParse(dtMainReport.Compute("SUM([" + h + "])", "[" + h + "] is not null ").ToString(), out Total);
                    // The row was just added, so it is the last row and the label check matches
                    // for each total column.
                    if (dtManipulatedTable.Rows[dtManipulatedTable.Rows.Count - 1][0].ToString().ToUpper() == "GRAND TOTAL:")
                    {

                        NewRow[h] = Total.ToString();
                    }
                }
            }
            return dtManipulatedTable;
        }

        /// <summary>
        /// Works on a copy, inserting an integer "SL#" column at index 0 when absent, and numbers
        /// data rows 1, 2, 3 while leaving total rows blank: data, data, SUB TOTAL, data becomes 1,
        /// 2, blank, 3. The total labels are read from index 1, which holds when SL# was inserted
        /// in front of the label column.
        /// </summary>
        public static DataTable AddSerialNo(DataTable dt)
        {
            DataTable dt1 = dt.Copy();
            if (!dt1.Columns.Contains("SL#"))
            {
                dt1.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
            }

            int count = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt1.Rows[i][1].ToString().ToUpper() != "SUB TOTAL:" && dt1.Rows[i][1].ToString().ToUpper() != "GRAND TOTAL:")
                {
                    dt1.Rows[i]["SL#"] = count + 1;
                    count = count + 1;
                }
            }
            return dt1;

        }

        /// <summary>
        /// Counts cells until a BoundField whose DataField equals the name with a case-sensitive
        /// match; when no field matches, the result equals the number of cells.
        /// </summary>
        public static int GetColumnIndexByName(GridViewRow row, string columnName)
        {
            int columnIndex = 0;
            foreach (DataControlFieldCell cell in row.Cells)
            {
                if (cell.ContainingField is BoundField)
                {
                    if (((BoundField)cell.ContainingField).DataField.Equals(columnName))
                        break;
                }

                columnIndex++; // keep adding 1 while we don't have the correct name
            }
            return columnIndex;
        }

        /// <summary>
        /// Checks a 15-character GSTIN against the given two-character state code, then checks the
        /// next ten characters: five letters, a four-character number greater than zero, and one
        /// letter. Returns "SUCCESS" or "Invalid GSTIN !"; a null GSTIN throws and is rethrown as a
        /// plain Exception.
        /// </summary>
        public static string ValidateGSTIN(string GSTIN, string StateCode)
        {
            try
            {
                if (GSTIN.Length != 15)
                {
                    return "Invalid GSTIN !";
                }

                if (GSTIN.Substring(0, 2) != StateCode)
                {
                    return "Invalid GSTIN !";
                }

                string GSTINWithoutStatecode = GSTIN.Substring(2, 10);

                if (GSTINWithoutStatecode.Length != 10)
                {
                    return "Invalid GSTIN !";
                }

                /// Validate 5 Chars must be Alphabets
                if (!Regex.IsMatch(GSTINWithoutStatecode.Substring(0, 5), "^[a-zA-Z]{5}$"))
                {
                    return "Invalid GSTIN !";
                }

                /// get PAN No
                int PanNo;
                // TryParse leaves 0 on failure, so non-numeric text such as "12A4" and the value
                // "0000" both fall into the rejection below.
                int.TryParse(GSTINWithoutStatecode.Substring(5, 4), out PanNo);
                if (PanNo <= 0)
                {
                    return "Invalid GSTIN !";
                }
                /// Validate Next 4 Chars must be Numeric 

                ///Last 1 Char Check
                if (!Regex.IsMatch(GSTINWithoutStatecode.Substring(9, 1), "^[a-zA-Z]$"))
                {
                    return "Invalid GSTIN !";
                }

                return "SUCCESS";
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// A non-empty value must be exactly ten characters in the form five letters, four digits,
        /// one letter, such as "ABCDE1234F"; null or empty passes only when IsRequired is false.
        /// </summary>
        public static bool ValidatePANNo(string PanNo, bool IsRequired)
        {
            try
            {
                if (!string.IsNullOrEmpty(PanNo))
                {
                    if (PanNo.Length != 10)
                    {
                        return false;
                    }
                    Regex Chk = new Regex(@"^[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}$");
                    if (Chk.Match(PanNo).Success)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    if (IsRequired)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Takes the last "/" segment of the current absolute URL, including any query string, e.g.
        /// "Sales.aspx?id=3", and asks InformationManager for the menu name under the project; any
        /// failure returns an empty string.
        /// </summary>
        public static string GetMenuName(string ProjectName)
        {
            try
            {
                string[] arrStrUrl = HttpContext.Current.Request.Url.AbsoluteUri.Split('/');
                if (arrStrUrl == null || arrStrUrl.Length == 0)
                {
                    return string.Empty;
                }
                return InformationManager.GetMenuName(arrStrUrl[arrStrUrl.Length - 1], ProjectName);

            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same URL handling as GetMenuName, but looks up the menu name together with its parent
        /// menu name.
        /// </summary>
        public static string GetMenuNameWithParentMenuName(string ProjectName)
        {
            try
            {
                string[] arrStrUrl = HttpContext.Current.Request.Url.AbsoluteUri.Split('/');
                if (arrStrUrl == null || arrStrUrl.Length == 0)
                {
                    return string.Empty;
                }
                return InformationManager.GetMenuNameWithParentMenuName(arrStrUrl[arrStrUrl.Length - 1], ProjectName);

            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        public static bool ValidateEmail(string emailaddress)
        {
            try
            {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(emailaddress);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}

/*
 * Checks page helpers that need no outside server: enter-key attributes, form validators, text and
 * date helpers, GenericConversion, and the DataTable shaping used in reports. OnPage puts each
 * control under a predictable naming container, so the expected client IDs are known in advance.
 * Sales builds a three-row table. The report test reshapes that table in sequence, with each step
 * working on the previous step's output.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>Enter-key navigation, validations and text helpers, report table shaping.</summary>
    public class PageHelperTests : SignedInPage
    {
        /// <summary>
        /// An empty control marked INamingContainer, so a child's client ID carries its ID as a
        /// prefix.
        /// </summary>
        private class NamingContainer : Control, INamingContainer
        {
        }

        private static T OnPage<T>(T control, string id) where T : Control
        {
            // In Predictable mode the ClientID is the container's ID and the child's ID joined by
            // an underscore, for example MainContent_cboCity.
            NamingContainer content = new NamingContainer { ID = "MainContent", ClientIDMode = ClientIDMode.Predictable };
            control.ID = id;
            content.Controls.Add(control);
            return control;
        }

        [Fact]
        public void EnterKeyMovesToTheTargetsRenderedID()
        {
            TextBox txtName = OnPage(new TextBox(), "txtName");
            EnterKeyHelper.AddAttributesTxtBoxToComboBox(txtName, OnPage(new ComboBox(), "cboCity"));
            // The attribute names the target's rendered client ID, not its server ID.
            Assert.Equal("return controlEnter('MainContent_cboCity', event)", txtName.Attributes["onkeypress"]);

            RadioButtonList rblType = OnPage(new RadioButtonList(), "rblType");
            EnterKeyHelper.AddAttributesRadioBtnLstToImgBtn(rblType, OnPage(new ImageButton(), "btnSave"));
            Assert.Equal("return controlEnter('MainContent_btnSave', event)", rblType.Attributes["onkeypress"]);

            DropDownList ddlState = OnPage(new DropDownList(), "ddlState");
            EnterKeyHelper.AddAttributesddlToRadioBtnLst(ddlState, rblType);
            // A radio list target is addressed through its first item, whose client ID ends in _0,
            // since the list renders each item as its own input.
            Assert.Equal("return controlEnter('MainContent_rblType_0', event)", ddlState.Attributes["onkeypress"]);
        }

        [Fact]
        public void ValidationsAcceptWhatTheFormsAllow()
        {
            // The second argument is a required flag. With true, an empty mobile number fails;
            // with false, an empty phone number passes.
            Assert.True(Helper.ValidateMobleNo("9876543210", true));
            Assert.False(Helper.ValidateMobleNo("98765", true));
            Assert.False(Helper.ValidateMobleNo("", true));
            Assert.True(Helper.ValidatePhoneNo("", false));
            // A five-digit Indian pincode fails, while a short foreign code passes the non-Indian
            // check.
            Assert.False(Helper.ValidatePincode_India("11001", true));
            Assert.True(Helper.ValidatePincode_NonIndia("E14", true));
            Assert.True(Helper.ValidateHour("23"));
            Assert.False(Helper.ValidateHour("24"));
            Assert.False(Helper.ValidateMinute("ab"));
            Assert.True(Helper.ValidateFromDateAndTodate("2026-01-01", "2026-01-31"));
            Assert.False(Helper.ValidateFromDateAndTodate("2026-02-01", "2026-01-31"));
            Assert.False(Helper.ValidateDateByCurrentDate("not a date"));
            // SUCCESS needs the first two characters to equal the state code and the embedded PAN
            // to keep its letter and digit pattern. Each failing case below breaks one of these.
            Assert.Equal("SUCCESS", Helper.ValidateGSTIN("27ABCDE1234F1Z5", "27"));
            Assert.Equal("Invalid GSTIN !", Helper.ValidateGSTIN("29ABCDE1234F1Z5", "27"));
            Assert.Equal("Invalid GSTIN !", Helper.ValidateGSTIN("27AB12C1234F1Z5", "27"));
            Assert.Equal("Invalid GSTIN !", Helper.ValidateGSTIN("27ABCDE123401Z5", "27"));
            Assert.True(Helper.ValidatePANNo("ABCDE1234F", true));
            // A PAN must end in a letter, so a final digit fails.
            Assert.False(Helper.ValidatePANNo("ABCDE12345", true));
            Assert.True(Helper.ValidateEmail("a.b@tellavex.test"));
            Assert.False(Helper.ValidateEmail("a.b"));
        }

        [Fact]
        public void TextAndDateHelpers()
        {
            // GetCode takes the part before a tilde or hyphen separator and GetName the part after
            // it. Text with no separator has an empty name.
            Assert.Equal("HO", Helper.GetCode("HO ~ Head Office"));
            Assert.Equal("Head Office", Helper.GetName("HO ~ Head Office"));
            Assert.Equal("E001", Helper.GetCode("E001 - Test"));
            Assert.Equal(string.Empty, Helper.GetName("plain"));
            // Tags are stripped, the head's title text is dropped and a cell tag becomes a tab.
            // Trim removes whatever whitespace surrounds the result.
            Assert.Equal("Hello\tWorld", Helper.GetPlainTextFromHTMLText("<html><head><title>x</title></head><body><b>Hello</b><td>World</body></html>").Trim());
            Assert.Equal("Hello World", Helper.GetPlainTextFromHTMLText("Hello&nbsp;World"));
            // Script blocks disappear together with their content, and &nbsp; above becomes a
            // plain space.
            Assert.Equal("Hello World", Helper.GetPlainTextFromHTMLText("<script>a()</script>Hello<script>b()</script> World"));
            StringBuilder text = new StringBuilder();
            Helper.PrintDash(text, 2);
            Helper.PrintSpace(text, 1);
            Helper.PrintSingleSpace(text, 1);
            Helper.SkipLine(text, 1);
            // Counts of 2, 1, 1 and 1 must give three dashes, three spaces and one newline. A
            // change in how any helper treats its count breaks this.
            Assert.Equal("---   " + Environment.NewLine, text.ToString());
            // The month asked for has 28 days and four Sundays.
            Assert.Equal(28, Helper.GetTotalDaysInMonth(2026, 2));
            Assert.True(Helper.IsSunday(2026, 12, 13));
            Assert.Equal(4, Helper.GetTotalSundayInMonth(2026, 2));
            // Surrounding spaces are trimmed. A three-character code is dropped, while the longer
            // foreign code is kept.
            Assert.Equal(new[] { "110001", "E14 5AB1" }, Helper.GetValidPinCode(new[] { " 110001 ", "E14", "E14 5AB1" }));
            Assert.True(Helper.IsNotAlphabet("12345"));
            Assert.False(Helper.IsNotAlphabet("12A45"));
            Assert.Equal(20, Constants.CommonPageSize);
        }

        [Fact]
        public void GenericConversionGivesDefaultsForBlankAndThrowsForMalformedText()
        {
            // DBNull, null and blank text convert to the type's default value, but malformed
            // non-blank text throws instead.
            Assert.False(GenericConversion.ConvertToBoolean(DBNull.Value));
            Assert.True(GenericConversion.ConvertToBoolean("1"));
            Assert.True(GenericConversion.ConvertToBoolean("True"));
            // Any non-zero number converts to true, and zero to false.
            Assert.True(GenericConversion.ConvertToBoolean(3));
            Assert.False(GenericConversion.ConvertToBoolean(0));
            Assert.Equal(DateTime.MinValue, GenericConversion.ConvertToDateTime(null));
            Assert.Equal(new DateTime(2026, 12, 13), GenericConversion.ConvertToDateTime("2026-12-13"));
            Assert.Equal(0M, GenericConversion.ConvertToDecimal(""));
            Assert.Equal(12.5M, GenericConversion.ConvertToDecimal("12.5"));
            Assert.Equal(Guid.Empty, GenericConversion.ConvertToGUID(DBNull.Value.ToString()));
            Guid id = Guid.NewGuid();
            Assert.Equal(id, GenericConversion.ConvertToGUID(id.ToString()));
            Assert.Equal(0, GenericConversion.ConvertToInt32(" "));
            Assert.Equal(42, GenericConversion.ConvertToInt32("42"));
            Assert.Throws<FormatException>(() => GenericConversion.ConvertToInt16("1a"));
            // 40000 is above Int16's maximum of 32767, so parsing overflows instead of failing on
            // format.
            Assert.Throws<OverflowException>(() => GenericConversion.ConvertToInt16("40000"));
            Assert.Throws<FormatException>(() => GenericConversion.ConvertToGUID("not a guid"));
            // Text other than digits or True/False, such as yes, throws FormatException.
            Assert.Throws<FormatException>(() => GenericConversion.ConvertToBoolean("yes"));
        }

        /// <summary>
        /// Two HO rows come first, then one BR row, so the table is already grouped by office, as
        /// the subtotal positions expect.
        /// </summary>
        private static DataTable Sales()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Office");
            dt.Columns.Add("Item");
            dt.Columns.Add("Amount", typeof(decimal));
            dt.Rows.Add("HO", "Pen", 10M);
            dt.Rows.Add("HO", "Ink", 5M);
            dt.Rows.Add("BR", "Pen", 7M);
            return dt;
        }

        [Fact]
        public void ReportTablesGetSubTotalsGrandTotalAndSerialNumbers()
        {
            DataTable report = Sales();
            // Each office group gets a subtotal row: HO's 10 and 5 give 15 in row 2, and BR's 7
            // gives 7 in row 4, for five rows in all.
            DataTable totals = Helper.AddSubTotal(report, new[] { "Office" }, new[] { "Amount" });
            Assert.Equal(5, totals.Rows.Count);
            Assert.Equal("SUB TOTAL:", totals.Rows[2]["Office"]);
            Assert.Equal(15M, totals.Rows[2]["Amount"]);
            Assert.Equal(7M, totals.Rows[4]["Amount"]);

            // The grand total is appended to totals but is summed from the source report, 10 + 5 +
            // 7 = 22. Summing the subtotal rows as well would double it.
            Helper.AddGrandTotal(report, totals, new[] { "Amount" });
            Assert.Equal("GRAND TOTAL:", totals.Rows[5]["Office"]);
            Assert.Equal(22M, totals.Rows[5]["Amount"]);

            // Only data rows are numbered. Subtotal rows get DBNull and the count carries on after
            // them, so BR's row is number 3.
            DataTable numbered = Helper.AddSerialNo(totals);
            Assert.Equal("SL#", numbered.Columns[0].ColumnName);
            Assert.Equal(1, numbered.Rows[0]["SL#"]);
            Assert.Equal(2, numbered.Rows[1]["SL#"]);
            Assert.Equal(DBNull.Value, numbered.Rows[2]["SL#"]);
            Assert.Equal(3, numbered.Rows[3]["SL#"]);
            Assert.Equal(3, Helper.AddSerialNo(report).Rows[2]["SL#"]);

            // AddSerialNo left report without an SL# column, so after one rename and two deletes
            // only Product remains.
            Helper.RenameColumn(report, "Item", "Product");
            Helper.DeleteColumn(report, "Office");
            DataSet ds = new DataSet();
            ds.Tables.Add(report);
            // Deleting a missing column through the DataSet overload raises nothing, while a
            // present column is removed from the table.
            Helper.DeleteColumn(ds, "Missing");
            Helper.DeleteColumn(ds, "Amount");
            Assert.Equal(new[] { "Product" }, new[] { report.Columns[0].ColumnName });
            Assert.Single(report.Columns);

            DataRowClass wrapper = new DataRowClass(report.Rows[0]);
            Assert.Equal("Pen", wrapper.Row["Product"]);
        }

        [Fact]
        public void ColumnIndexIsFoundByTheBoundFieldsName()
        {
            GridViewRow row = new GridViewRow(0, 0, DataControlRowType.DataRow, DataControlRowState.Normal);
            row.Cells.Add(new DataControlFieldCell(new TemplateField()));
            row.Cells.Add(new DataControlFieldCell(new BoundField { DataField = "Office" }));
            row.Cells.Add(new DataControlFieldCell(new BoundField { DataField = "Amount" }));
            // The template field at index 0 has no DataField, so matching on BoundField.DataField
            // finds Amount at 2.
            Assert.Equal(2, Helper.GetColumnIndexByName(row, "Amount"));
        }
    }
}

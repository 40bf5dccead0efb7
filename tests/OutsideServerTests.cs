/*
 * Exercises outgoing mail, SMS and reverse geocoding against servers that the StandIn fixture
 * starts in-process, once for the whole test class, on the configured SMTP port and the default
 * proxy's port. The fixture's folder is shared by all the tests. Stored mail lands there as .eml
 * files, which StoredMail searches by subject, and the SMS log is read from there. The tests also
 * write their attachments into it. The constructor copies the folder path and sets the session's
 * employee e-mail, which the mail lookups are expected to add to every recipient list. After each
 * send, the SMS tests read their SMSDetail rows back through Sms.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MiviVik.Servers;
using Xunit;

namespace MiviVik.Tests
{
    /// <summary>The outside-server stand-in, in-process on App.config's SmtpPort and proxy port.</summary>
    public sealed class StandIn : IDisposable
    {
        public readonly OutsideServers Servers = OutsideServers.Start(Path.Combine(Path.GetTempPath(), "mivivik-outbox-" + Guid.NewGuid().ToString("N")),
            int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), WebRequest.DefaultWebProxy.GetProxy(new Uri("http://maps.test/")).Port);

        public void Dispose()
        {
            Servers.Dispose();
            // Dispose runs before the recursive delete, so the servers are stopped before their
            // folder, with stored mail, logs and attachments, is removed.
            Directory.Delete(Servers.Folder, true);
        }
    }

    /// <summary>E-mail, SMS and reverse geocoding against the stand-in servers.</summary>
    public class OutsideServerTests : SignedInPage, IClassFixture<StandIn>
    {
        private readonly string folder;

        public OutsideServerTests(StandIn standIn)
        {
            folder = standIn.Servers.Folder;
            // The mail tests expect this session address in the To list of every lookup, even one
            // for an unknown menu.
            SessionManager.EmployeeEmailID = "test@tellavex.test";
        }

        private string StoredMail(string subject)
        {
            // Single throws when no stored mail, or more than one, carries the subject. Each test
            // therefore puts its U() suffix into subjects, to keep them unique in the shared
            // folder.
            return Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains("Subject: " + subject));
        }

        private static DataRow Sms(string where, object value)
        {
            Database db = TransactionManager.CreateDatabase();
            // Only the column name is concatenated into the SQL, and callers pass it as a literal.
            // The value always goes through the @V parameter.
            using (DbCommand cmd = db.GetSqlStringCommand("SELECT * FROM SMSDetail WHERE " + where + " = @V"))
            {
                // A Guid is typed as DbType.Guid and anything else as Int64, which covers SMSID
                // lookups and the numeric AWBNo lookup. Single then fails unless exactly one row
                // matches.
                db.AddInParameter(cmd, "@V", value is Guid ? DbType.Guid : DbType.Int64, value);
                return db.ExecuteDataSet(cmd).Tables[0].Rows.Cast<DataRow>().Single();
            }
        }

        /// <summary>Every tag closes before the next one opens and has its quotes in pairs.</summary>
        private static void AssertTagsClosed(string html)
        {
            // Each match runs from a '<' to the next '>'. A second '<' inside a match means a tag
            // was left open before another began, for example <td class='a'<b>.
            foreach (Match tag in Regex.Matches(html, "<[^>]*>"))
            {
                Assert.DoesNotContain("<", tag.Value.Substring(1));
                Assert.Equal(0, tag.Value.Count(c => c == '\'') % 2);
            }
        }

        [Fact]
        public void MenuMailGoesToTheEmployeeAndTheMenuAddressesWithCcAndAttachment()
        {
            // The suffix u keeps the menu name, subjects and addresses unique to this run, so the
            // lookups and StoredMail see only this test's rows.
            string u = U(), menu = "Indent " + u;
            Guid menuID = Guid.NewGuid(), to = Guid.NewGuid();
            Insert("MenuMaster", "MenuID", menuID, "MenuName", menu, "ProjectName", Constants.ProjectName_FMS);
            // Both sending-detail rows belong to the same menu and share one subject. The
            // assertion below expects each of their additional addresses in To.
            Insert("EmailSendingDetail", "EmailSendingDetailID", Guid.NewGuid(), "MenuID", menuID, "Subject", "Indent raised " + u, "AdditionEmailID", "stores" + u + "@tellavex.test");
            Insert("EmailSendingDetail", "EmailSendingDetailID", Guid.NewGuid(), "MenuID", menuID, "Subject", "Indent raised " + u, "AdditionEmailID", "latest@tellavex.test");
            // The employee passed to GetEmailDetail supplies a third address from EmployeeMaster.
            Insert("EmployeeMaster", "EmployeeID", to, "EmployeeCode", "M" + u, "EmployeeName", "Manager", "EmailID", "chiefstores" + u + "@tellavex.test", "OfficeID", OfficeID);

            Email mail = EmailManager.GetEmailDetail(to, menu);
            Assert.Equal("Indent raised " + u, mail.Subject);
            // Both sides are sorted, so the order in which addresses are joined does not matter,
            // but a missing or repeated one does. Four are expected: the employee's, the two
            // additional ones and the session's.
            Assert.Equal(new[] { "chiefstores" + u + "@tellavex.test", "stores" + u + "@tellavex.test", "latest@tellavex.test", "test@tellavex.test" }.OrderBy(a => a), mail.To.Split(',').OrderBy(a => a));

            string header = EmailManager.GenerateHeaderDetail("Purchase Indent", new Dictionary<string, string> { { "Indent No", "pi/001" } }, "SUMMARY", "200px");
            // The first call passes true as its first flag and the last call passes true as its
            // second. The output is checked below for five rows from three entries, and for ending
            // with the closing table and div tags.
            string history = EmailManager.GenerateHistory("Raised", "test", "01/04/2024", true, false)
                + EmailManager.GenerateHistory("Checked", "stores", "01/04/2024", false, false) + EmailManager.GenerateHistory("Approved", "boss", "02/04/2024", false, true);
            AssertTagsClosed(header + history);
            Assert.Equal(5, Regex.Matches(history, "<tr>").Count);
            Assert.EndsWith("</table></div>", history);
            // Values are expected upper-cased in the rendered HTML: the lower-case inputs appear
            // as PI/001 and BOSS.
            Assert.Contains(">PI/001<", header);
            Assert.Contains(">BOSS<", history);

            // The attachment is kept in the fixture folder, so the fixture's Dispose deletes it.
            string attachment = Path.Combine(folder, "indent" + u + ".txt");
            File.WriteAllText(attachment, "Indent PI/001 for 3 chairs");
            mail.Cc = "cc" + u + "@tellavex.test";
            mail.MailBody = header + history;
            mail.Attachment = attachment;
            Assert.True(EmailManager.SendMail(mail));
            // Opening the file with FileShare.None succeeds only if SendMail has released its
            // handle on the attachment. Otherwise the call throws an IOException.
            File.Open(attachment, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            string stored = StoredMail(mail.Subject);
            Assert.Contains("From: erp@tellavex.test", stored);
            // The Multiline ^To: match confirms the employee's address is in the To header itself,
            // not just anywhere in the message.
            Assert.Contains("chiefstores" + u + "@tellavex.test", Regex.Match(stored, "^To: .*$", RegexOptions.Multiline).Value);
            Assert.Contains("Cc: cc" + u + "@tellavex.test", stored);
            Assert.Contains(mail.MailBody, stored);
            Assert.Contains("filename=indent" + u + ".txt", stored);
            // The attachment text is pure ASCII, so encoding it the same way gives the exact
            // Base64 string to find in the message.
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("Indent PI/001 for 3 chairs")), stored);
        }

        [Fact]
        public void MailWithCredentialsIsSentFromTheUserAndAnEmptyToIsRefused()
        {
            string u = U();
            string attachment = Path.Combine(folder, "reset" + u + ".txt");
            File.WriteAllText(attachment, "reset");
            // The mail is built directly with a host and the SMTP port instead of coming from a
            // menu lookup.
            Email mail = new Email("127.0.0.1", int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), "Password reset " + u) { To = "user" + u + "@tellavex.test", MailBody = "<b>reset</b>", Attachment = attachment };
            // With a user and password given, the stored message must show that user as the
            // sender.
            Assert.True(EmailManager.SendMail(mail, "admin@tellavex.test", "pw"));
            File.Open(attachment, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.Contains("From: admin@tellavex.test", StoredMail(mail.Subject));

            // An unknown menu still yields a mail whose To holds only the session address. To is
            // therefore cleared by hand to reach the blank-address check.
            Email blank = EmailManager.GetEmailDetail(Guid.NewGuid(), "No such menu " + u);
            Assert.Equal("test@tellavex.test", blank.To);
            blank.To = "";
            blank.Subject = "Never sent " + u;
            // SendMail throws a plain Exception with this message instead of returning false. The
            // next assertion confirms nothing reached the outbox.
            Assert.Equal("From or To EmailD is blank !", Assert.Throws<Exception>(() => EmailManager.SendMail(blank)).Message);
            Assert.DoesNotContain(Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText), m => m.Contains(blank.Subject));
        }

        [Fact]
        public void SmsIsSavedSentAndItsAnswerRecorded()
        {
            Guid id = Guid.NewGuid();
            // The ampersand checks that the text is carried unchanged: the log line below must
            // contain it as written.
            string text = "OTP " + U() + " & more";
            // Saving first creates the SMSDetail row that SendSMSWithDatabaseUpdate later updates
            // by this id.
            Assert.True(TransactionManager.SaveSMSBeforeSend(id, 9876543210, text, Guid.NewGuid()));
            string answer = SMSSender.SendSMSWithDatabaseUpdate("9876543210", text, id);
            // The returned answer is upper-case and carries the ten-digit number with 91 in front.
            Assert.StartsWith("SUCCESS | 919876543210 | ", answer);
            DataRow row = Sms("SMSID", id);
            Assert.True((bool)row["IsSend"]);
            // The row keeps the gateway's original casing, and upper-casing it must give the
            // returned answer.
            Assert.Equal(answer, row["ResponseMessage"].ToString().ToUpper());
            Assert.Contains("\t9876543210\t" + text + "\tsuccess", File.ReadAllText(Path.Combine(folder, "sms.log")));
            // SendSMSOnly is given an already-prefixed number and returns only the status word.
            Assert.Equal("SUCCESS", SMSSender.SendSMSOnly("919876543210", text));

            // A random AWB number in the positive int range keeps the AWBNo lookup down to one
            // row.
            long awb = new Random().Next(1, int.MaxValue);
            Assert.True(TransactionManager.SaveSMS(Guid.NewGuid(), awb, "Shipment " + awb + " booked", 9123456789));
            row = Sms("AWBNo", awb);
            Assert.Equal(9123456789L, row["MobileNo"]);
            Assert.Equal("Shipment " + awb + " booked", row["SMSText"]);
            // SaveSMS only records the message, so IsSend stays false.
            Assert.False((bool)row["IsSend"]);
        }

        [Fact]
        public void SmsToAnInvalidNumberRecordsTheGatewaysError()
        {
            Guid id = Guid.NewGuid();
            Assert.True(TransactionManager.SaveSMSBeforeSend(id, 12345, "Hello", Guid.NewGuid()));
            // The returned error is the gateway's text upper-cased. The row keeps the original
            // mixed case, and IsSend stays false.
            Assert.Equal("ERROR | 105 | INVALID MOBILE NUMBER 12345", SMSSender.SendSMSWithDatabaseUpdate("12345", "Hello", id));
            DataRow row = Sms("SMSID", id);
            Assert.False((bool)row["IsSend"]);
            Assert.Equal("error | 105 | Invalid mobile number 12345", row["ResponseMessage"]);
            // A five-digit number sent through SendSMSOnly gets the same error code.
            Assert.StartsWith("ERROR | 105", SMSSender.SendSMSOnly("98765", "Hello"));
        }

        [Fact]
        public void LocationIsTheNearestKnownPlaceOrNotFound()
        {
            // Coordinates close to a known place resolve to its full address. Coordinates near no
            // known place give the not-found message.
            Assert.Equal("MG Road, Bengaluru, Karnataka 560001, India", Helper.GetLocation("12.9716", "77.5946"));
            Assert.Equal("Connaught Place, New Delhi, Delhi 110001, India", Helper.GetLocation("28.6328", "77.2197"));
            Assert.Equal("Address not found !", Helper.GetLocation("10.0000", "60.0000"));
        }
    }
}

/*
 * Builds HTML fragments for notification mails and sends mail over SMTP using Email objects.
 * GenerateHeaderDetail and GenerateHistory produce table markup that callers concatenate into an
 * Email body, and SendMail marks every body as HTML. GetEmailDetail loads subject and recipients
 * for an employee and menu from InformationManager, merges them into one comma-separated To list
 * without repeats and adds the logged-in employee from SessionManager. Both SendMail overloads
 * return true on success and otherwise throw, wrapping every failure in a plain Exception that
 * keeps only the original message.
 */
using System;
using System.Net.Mail;
using System.Configuration;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace MiviVik
{
    public class EmailManager
    {
        /// <summary>
        /// Emits one history row per call. The first call passes IsTableRequired to open the div,
        /// the table and the header rows, and the last call passes isLastRow to close them. A
        /// single-entry history sets both flags; a middle row with both false yields just one tr
        /// element. ActivityBy and ActivityOn are upper-cased, so a null value in either throws,
        /// while Activity is inserted as given.
        /// </summary>
        public static string GenerateHistory(string Activity, string ActivityBy, string ActivityOn, bool IsTableRequired, bool isLastRow)
        {
            StringBuilder strTable = new StringBuilder();

            if (IsTableRequired)
            {
                strTable.Append("<div>");
                // Values are added without HTML encoding.
                strTable.Append("<table width='95%'align='center' border='0' cellpadding='4' cellspacing='1' style='font-family: Verdana;font-size: 10pt; background-color: #D3D3D3; color: #000000;'>");

                strTable.Append("<tr>");
                strTable.Append("<td valign='top' colspan='3' align='center' style='font-weight: bold; background-color: #1b5289;color: #ffffff;'>HISTORY</td>");
                strTable.Append("</tr>");

                strTable.Append("<tr>");
                strTable.Append("<td valign='top' align='left' style='width:290px; font-weight: bold; background-color: #ADD8E6;color: #000000;'>Activity</td>");
                strTable.Append("<td valign='top' align='left' style='font-weight: bold; background-color: #ADD8E6;color: #000000;'>Activity By</td>");
                strTable.Append("<td valign='top' align='left' style='width:200px;font-weight: bold; background-color: #ADD8E6;color: #000000;'>Activity On</td>");
                strTable.Append("</tr>");
            }

            strTable.Append("<tr>");
            strTable.Append("<td style='background-color: #ffffff;'>" + Activity + "</td>");
            strTable.Append("<td style='background-color: #ffffff;'>" + ActivityBy.ToUpper() + "</td>");
            strTable.Append("<td style='background-color: #ffffff;'>" + ActivityOn.ToUpper() + "</td>");
            strTable.Append("</tr>");

            if (isLastRow)
            {
                strTable.Append("</table>");
                strTable.Append("</div>");
            }

            return strTable.ToString();
        }

        /// <summary>
        /// Produces a centred outer table holding an optional bold title and a nested grey table,
        /// which has an optional blue header row followed by one label/value row per dictionary
        /// entry in enumeration order.
        /// </summary>
        public static string GenerateHeaderDetail(string FormName, Dictionary<string, string> dicSummary, string SummaryHeader, string widthDicFirstColumn)
        {
            StringBuilder strTable = new StringBuilder();

            strTable.Append("<div>");
            strTable.Append("<table width='75%' border='0' cellspacing='2' cellpadding='3' align='center' >");

            if (!string.IsNullOrEmpty(FormName))
            {
                strTable.Append("<tr><td style='font-family:Verdana' align='center' colspan='2'><font size='2.5'><b>" + FormName + "</b></font></td></tr>");
            }

            strTable.Append("<tr>");
            strTable.Append("<td align='left' colspan='2'>");
            strTable.Append("<table width='100%' border='0' cellpadding='4' cellspacing='1' style='font-family: Verdana;font-size: 10pt; background-color: #D3D3D3; color: #000000;' >");

            if (!string.IsNullOrEmpty(SummaryHeader))
            {
                strTable.Append("<tr>");
                strTable.Append("<td valign='top' colspan='2' align='center' style='font-weight: bold; background-color: #1b5289;color: #ffffff;'>" + SummaryHeader + "</td>");
                strTable.Append("</tr>");
            }

            // A null dicSummary throws here, and a null value throws at ToUpper; an empty
            // dictionary still yields the table with only the optional rows.
            foreach (KeyValuePair<string, string> kvp in dicSummary)
            {
                strTable.Append("<tr>");
                // widthDicFirstColumn is placed inside the CSS width rule exactly as given, so it
                // needs a unit, for example 150px.
                strTable.Append("<td valign='top' align='left' style='width:"+ widthDicFirstColumn +"; font-weight: bold; background-color: #ADD8E6;color: #000000;'>" + kvp.Key + "</td>");
                strTable.Append("<td style='background-color: #ffffff;'>" + kvp.Value.ToUpper() + "</td>");
                strTable.Append("</tr>");

            }

            strTable.Append("</table>");
            strTable.Append("</td>");
            strTable.Append("</tr>");
            strTable.Append("</table>");
            strTable.Append("</div>");

            return strTable.ToString();
        }

        /// <summary>
        /// Sends through the server, port, SSL flag and credentials in the configuration keys
        /// SmtpServer, SmtpPort, EnableSsl, MailUser and MailPWD, so SmtpServer and SmtpPort set on
        /// objEmail are not read here. A blank From is filled from DefaultEmailFrom and written
        /// back into objEmail.
        /// </summary>
        public static bool SendMail(Email objEmail)
        {
            try
            {
                if (string.IsNullOrEmpty(objEmail.From))
                {
                    objEmail.From = System.Configuration.ConfigurationManager.AppSettings["DefaultEmailFrom"].ToString();
                }
                if (!string.IsNullOrEmpty(objEmail.From) && !string.IsNullOrEmpty(objEmail.To))
                {
                    // Disposing the attachments closes their files; not every runtime's MailMessage
                    // does that on its own Dispose.
                    using (System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage())
                    using (Message.Attachments)
                    {
                        Message.From = new MailAddress(objEmail.From);
                        // Add accepts a comma-separated list, so the string built by
                        // GetEmailDetail becomes several recipients.
                        Message.To.Add(objEmail.To);
                        Message.Subject = objEmail.Subject;
                        Message.Body = objEmail.MailBody;
                        Message.IsBodyHtml = true;
                        if (!string.IsNullOrEmpty(objEmail.Cc))
                        {
                            Message.CC.Add(objEmail.Cc);
                        }
                        if (!string.IsNullOrEmpty(objEmail.Bcc))
                        {
                            Message.Bcc.Add(objEmail.Bcc);
                        }
                        if (!string.IsNullOrEmpty(objEmail.Attachment))
                        {
                            // The Attachment constructor opens the file at this path, so a missing
                            // file throws before anything is sent.
                            Attachment att = new Attachment(objEmail.Attachment);
                            Message.Attachments.Add(att);
                        }
                        using (System.Net.Mail.SmtpClient SmtpClient = new System.Net.Mail.SmtpClient())
                        {
                            SmtpClient.Host = ConfigurationManager.AppSettings["SmtpServer"].ToString();
                            SmtpClient.Port = GenericConversion.ConvertToInt32(ConfigurationManager.AppSettings["SmtpPort"].ToString());
                            SmtpClient.EnableSsl = GenericConversion.ConvertToBoolean(ConfigurationManager.AppSettings["EnableSsl"].ToString());
                            SmtpClient.Credentials = new System.Net.NetworkCredential(ConfigurationManager.AppSettings["MailUser"].ToString(), ConfigurationManager.AppSettings["MailPWD"].ToString());
                            SmtpClient.Send(Message);
                            return true;
                        }
                    }
                }
                else
                {
                    // This exception is caught below and rethrown with the same text, so the
                    // caller sees a plain Exception either way.
                    throw new Exception("From or To EmailD is blank !");
                }
            }
            catch (Exception ex)
            {
                // Only the message is passed on: the original exception type, stack trace and
                // inner exception are dropped, so callers can only catch Exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the first overload, this one takes host and port from objEmail and the
        /// credentials from the arguments, and reads only EnableSsl from the configuration. A blank
        /// From becomes UserID, which MailAddress must then parse as an address, so a login name
        /// that is not an email address throws FormatException.
        /// </summary>
        public static bool SendMail(Email objEmail, string UserID, string Password)
        {
            try
            {
                if (string.IsNullOrEmpty(objEmail.From))
                {
                    objEmail.From = UserID;
                }
                if (!string.IsNullOrEmpty(objEmail.From) && !string.IsNullOrEmpty(objEmail.To))
                {
                    using (System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage())
                    using (Message.Attachments)
                    {
                        Message.From = new MailAddress(objEmail.From);
                        Message.To.Add(objEmail.To);
                        Message.Subject = objEmail.Subject;
                        Message.Body = objEmail.MailBody;
                        Message.IsBodyHtml = true;
                        if (!string.IsNullOrEmpty(objEmail.Cc))
                        {
                            Message.CC.Add(objEmail.Cc);
                        }
                        if (!string.IsNullOrEmpty(objEmail.Bcc))
                        {
                            Message.Bcc.Add(objEmail.Bcc);
                        }
                        if (!string.IsNullOrEmpty(objEmail.Attachment))
                        {
                            Attachment att = new Attachment(objEmail.Attachment);
                            Message.Attachments.Add(att);
                        }
                        using (System.Net.Mail.SmtpClient SmtpClient = new System.Net.Mail.SmtpClient())
                        {
                            SmtpClient.Host = objEmail.SmtpServer;

                            // SmtpClient.Port rejects zero or negative values with
                            // ArgumentOutOfRangeException, so objEmail must carry a real port.
                            SmtpClient.Port = objEmail.SmtpPort;

                            SmtpClient.EnableSsl = GenericConversion.ConvertToBoolean(ConfigurationManager.AppSettings["EnableSsl"].ToString());
                            SmtpClient.Credentials = new System.Net.NetworkCredential(UserID, Password);
                            SmtpClient.Send(Message);

                            return true;
                        }
                    }
                }
                else
                {
                    throw new Exception("From or To EmailD is blank !");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Expects the data set to hold table 0 with Subject and AdditionEmailID columns and,
        /// whenever table 0 has rows, table 1 with a ToEmailID column. The subject comes from the
        /// first row of table 0; with no rows, Subject stays null and only the session employee is
        /// addressed.
        /// </summary>
        public static Email GetEmailDetail(Guid ToEmployeeID, string MenuName)
        {
            try
            {
                DataSet ds = InformationManager.GetEmailSendingDetail(ToEmployeeID, MenuName);
                List<string> lst = new List<string>();
                // The parameterless constructor fills server, port and From from the
                // configuration, so the returned Email suits the first SendMail overload.
                Email objEmail = new Email();
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    objEmail.Subject = ds.Tables[0].Rows[0]["Subject"].ToString();

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[1].Rows.Count > 0 && !string.IsNullOrEmpty(ds.Tables[1].Rows[0]["ToEmailID"].ToString().Trim()))
                        {
                            // Only the first row of table 1 is read, and its address goes to the
                            // front of the list, ahead of every non-empty AdditionEmailID from
                            // table 0.
                            lst.Add(ds.Tables[1].Rows[0]["ToEmailID"].ToString().Trim());
                        }
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            if (!string.IsNullOrEmpty(item["AdditionEmailID"].ToString()))
                            {
                                lst.Add(item["AdditionEmailID"].ToString());
                            }

                        }
                    }

                }

                string value = string.Empty;

                // Joins the list with commas and skips an address already present, using an exact,
                // case-sensitive match against the split pieces. For example, a@x, b@x and a@x
                // give a@x,b@x, but A@x would be kept beside a@x.
                foreach (string item in lst)
                {
                    if (string.IsNullOrEmpty(value.Trim()))
                    {
                        value = item.Trim();
                    }
                    else
                    {
                        if (Array.IndexOf(value.Split(','), item.Trim()) < 0)
                        {
                            value = string.Concat(value, ",", item.Trim());
                        }
                    }
                }

                // The session employee is the only recipient when the list is empty and is
                // otherwise appended unless already there. For example, a@x,b@x with employee b@x
                // stays as it is; with employee c@x it becomes a@x,b@x,c@x.
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    value = SessionManager.EmployeeEmailID;
                }
                else
                {
                    if (Array.IndexOf(value.Split(','), SessionManager.EmployeeEmailID) < 0)
                    {
                        value = string.Concat(value, ",", SessionManager.EmployeeEmailID.Trim());
                    }
                }

                objEmail.To = value;
                return objEmail;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }
}

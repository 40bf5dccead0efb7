/*
 * Carries one outgoing message's addresses, subject, HTML body, optional attachment path and SMTP
 * endpoint for EmailManager to send. Two constructors fill server, port and sender from the
 * configuration keys SmtpServer, SmtpPort and DefaultEmailFrom; the third takes server and port
 * directly and leaves From empty.
 */
using System;
using System.Web;

namespace MiviVik
{
    public class Email
    {
        private string _From;
        private string _To;
        private string _Cc;
        private string _Bcc;
        private string _Subject;
        private string _MailBody;
        private string _SmtpServer;
        private Int32 _SmtpPort;
        private string _Attachment;

        /// <summary>
        /// A missing key makes ToString throw NullReferenceException, and a non-numeric SmtpPort
        /// makes Int32.Parse throw FormatException.
        /// </summary>
        public Email()
        {
            _SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SmtpServer"].ToString();
            _SmtpPort = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"].ToString());
            _From = System.Configuration.ConfigurationManager.AppSettings["DefaultEmailFrom"].ToString();
        }

        /// <summary>
        /// From stays null here; the credential overload of SendMail then uses the login name as
        /// the sender.
        /// </summary>
        public Email(string SmtpServer, Int32 SmtpPort, string strSubject)
        {
            _SmtpServer = SmtpServer;
            _SmtpPort = SmtpPort;
            _Subject = strSubject;
        }

        public Email(string mBody,string Subject)
        {
            _SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SmtpServer"].ToString();
            _SmtpPort = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"].ToString());
            _Subject = Subject;
            _From = System.Configuration.ConfigurationManager.AppSettings["DefaultEmailFrom"].ToString();
            _MailBody = mBody;
        }

        public string From 
        {
            get { return _From; }
            set { _From = value; }
        }
        /// <summary>
        /// To, Cc and Bcc go straight to MailAddressCollection.Add, which accepts several addresses
        /// separated by commas, the form GetEmailDetail builds.
        /// </summary>
        public string To 
        {
            get { return _To; }
            set { _To = value; }
        }
        public string Cc 
        {
            get { return _Cc; }
            set { _Cc = value; }
        }
        public string Bcc 
        {
            get { return _Bcc; }
            set { _Bcc = value; }
        }
        public string Subject 
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        public string MailBody 
        {
            get { return _MailBody; }
            set { _MailBody = value; }
        }
        public string SmtpServer 
        {
            get { return _SmtpServer; }
            set { _SmtpServer = value; }
        }
        public Int32 SmtpPort 
        {
            get { return _SmtpPort; }
            set { _SmtpPort = value; }
        }
        /// <summary>
        /// Holds a file path; SendMail opens that file, so it must exist when the mail is sent.
        /// </summary>
        public string Attachment 
        {
            get { return _Attachment; }
            set { _Attachment = value; }
        }
    }
}

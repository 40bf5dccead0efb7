/*
 * Sends a text message as an HTTP GET to an SMS gateway, using a user ID, password and sender ID
 * read from appSettings. Both public methods build the same URL, read the body and classify the
 * result: a body containing ERROR, in any case, counts as a failure even under status 200.
 * SendSMSOnly reports a plain SUCCESS, while SendSMSWithDatabaseUpdate also records the outcome
 * against an SMS row through TransactionManager. Any exception is caught and its message is
 * returned as the result string.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Configuration;

namespace MiviVik
{
   public class SMSSender
    {
        public static string SendSMSOnly(string MobileNo, string Msg)
       {
           try
           {                
               // When a key is missing, AppSettings returns null, so ToString throws and the catch
               // returns that exception's message instead of sending.
               string UserID = ConfigurationManager.AppSettings["UserID"].ToString();
               string Password = ConfigurationManager.AppSettings["Password"].ToString();
               string SenderID = ConfigurationManager.AppSettings["SenderID"].ToString();

               string RequestURL = "http://enterprise.smsgupshup.com/GatewayAPI/rest?method=sendMessage&send_to=#MobileNo#&msg=#Msg#&userid=#UserID#&password=#Password#&v=1.0&msg_type=TEXT&auth_scheme=PLAIN";
               // Each value is percent-encoded before substitution; for example, the message "Hi &
               // bye" becomes Hi%20%26%20bye, so it cannot split the query string. Because # also
               // becomes %23, an inserted value cannot form a placeholder for a later Replace.
               RequestURL = RequestURL.Replace("#UserID#", EncodeQueryValue(UserID)).Replace("#Password#", EncodeQueryValue(Password)).Replace("#SenderID#", EncodeQueryValue(SenderID)).Replace("#MobileNo#", EncodeQueryValue(MobileNo)).Replace("#Msg#", EncodeQueryValue(Msg)).Replace("#CurrentDate#", EncodeQueryValue(DateTime.Now.ToString("yyyy-MM-dd hh:mm")));
               HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RequestURL);

               // GetResponse throws WebException for error HTTP statuses, so those cases end in
               // the catch, not in the else branch.
               HttpWebResponse response = (HttpWebResponse)request.GetResponse();
               Encoding enc = Encoding.GetEncoding(1252);
               string Response;
               using (StreamReader reader = new StreamReader(response.GetResponseStream(), enc))
               {
                   Response = reader.ReadToEnd();
               }
               response.Close();
               // The ERROR test runs before the status test, so an error body wins over status
               // 200. The text returned to the caller is upper-cased.
               if (Response.ToUpper().Contains("ERROR"))
               {
                   return Response.ToUpper();
               }
               else if (response.StatusCode == HttpStatusCode.OK)
               {

                   return "SUCCESS";
               }
               else
               {
                   return Response.ToUpper();
               }
           }
           catch (Exception ex)
           {
               return ex.Message;
           }

       }

        public static string SendSMSWithDatabaseUpdate(string MobileNo, string Msg, Guid SMSID)
        {
            try
            {
                string UserID = ConfigurationManager.AppSettings["UserID"].ToString();
                string Password = ConfigurationManager.AppSettings["Password"].ToString();
                string SenderID = ConfigurationManager.AppSettings["SenderID"].ToString();

                string RequestURL = "http://enterprise.smsgupshup.com/GatewayAPI/rest?method=sendMessage&send_to=#MobileNo#&msg=#Msg#&userid=#UserID#&password=#Password#&v=1.0&msg_type=TEXT&auth_scheme=PLAIN";
                RequestURL = RequestURL.Replace("#UserID#", EncodeQueryValue(UserID)).Replace("#Password#", EncodeQueryValue(Password)).Replace("#SenderID#", EncodeQueryValue(SenderID)).Replace("#MobileNo#", EncodeQueryValue(MobileNo)).Replace("#Msg#", EncodeQueryValue(Msg)).Replace("#CurrentDate#", EncodeQueryValue(DateTime.Now.ToString("yyyy-MM-dd hh:mm")));
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RequestURL);

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Encoding enc = Encoding.GetEncoding(1252);
                string Response;
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), enc))
                {
                    Response = reader.ReadToEnd();
                }
                response.Close();
                if (Response.ToUpper().Contains("ERROR"))
                {
                    // Only outcomes that reach a response are recorded here; if an exception is
                    // thrown, the catch returns its message and the SMS row is not updated.
                    TransactionManager.UpdateSMSDetail_ErrorResponse(SMSID, Response);
                    return Response.ToUpper();
                }
                else if (response.StatusCode == HttpStatusCode.OK)
                {
                    TransactionManager.UpdateSMSDetail_IsSend(SMSID, Response);
                    return Response.ToUpper();
                }
                else
                {
                    TransactionManager.UpdateSMSDetail_ErrorResponse(SMSID, Response);
                    return Response.ToUpper();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

        private static string EncodeQueryValue(string value)
        {
            // Null stays null, and String.Replace with a null replacement removes the placeholder,
            // so a null mobile number leaves send_to empty.
            return value == null ? null : Uri.EscapeDataString(value);
        }

    }
}
